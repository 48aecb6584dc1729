// Namespaces of JSON libraries that files import but whose types nobody uses.
namespace SimpleJSON { }
namespace TinyJSON { }
