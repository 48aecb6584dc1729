// Namespaces that the social files import but whose types nobody uses.
namespace Gamepad { }
namespace HttpTool { }
