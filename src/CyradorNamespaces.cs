// Namespaces of the game's libraries that files import but whose types nobody uses.
namespace Cyrador.Data { }
namespace Cyrador.Net.Message { }
namespace Cyrador.Simulation.Game { }
namespace Cyrador.Utils { }
namespace Cyrador.XML { }
namespace Game.Util { }
namespace elvevex.mobile.uiframework { }
