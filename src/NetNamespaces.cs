// Namespaces that the socket files import but whose types nobody uses.
namespace FluorineFx.IO { }
namespace FluorineFx.Util { }
namespace FluorineFx.Net { }
namespace FluorineFx.Collections { }
namespace FluorineFx.Configuration { }
namespace FluorineFx.Exceptions { }
namespace FluorineFx.Messaging.Api { }
namespace FluorineFx.Messaging.Api.Service { }
namespace FluorineFx.Messaging.Rtmp { }
namespace FluorineFx.Messaging.Rtmp.Event { }
namespace FluorineFx.Messaging.Rtmp.SO { }
namespace FluorineFx.Messaging.Messages { }
namespace FluorineFx.Messaging.Messages.Events { }
namespace KXSGCodec { }
namespace SmartLocalization { }
