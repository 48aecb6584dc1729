// Namespaces of plug-ins that the hall's files import but whose types nobody uses.
namespace Gif2Textures { }
namespace Led { }
namespace ArabicSupport { }
