// Engine namespaces that some scripts import without using any of their types.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Networking { }
namespace UnityEngine.Sprites { }
