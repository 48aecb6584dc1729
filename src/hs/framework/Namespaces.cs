// Namespaces of the hs framework that files import but whose types nobody uses.
namespace hs.framework { }
namespace hs.framework.asset { }
namespace hs.framework.asset.data { }
namespace hs.framework.data.dataformat { }
namespace hs.framework.data.parse { }
namespace hs.framework.error { }
namespace hs.framework.threading { }
