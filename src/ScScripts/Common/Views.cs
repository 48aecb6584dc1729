using System.Collections.Generic;

namespace ScScripts.Common
{
    /// <summary>The runtime atlas's list and dictionary types.</summary>
    public class ListView<T> : List<T> { }
    public class DictionaryView<TKey, TValue> : Dictionary<TKey, TValue> { }
}
