// Stand-in for the JPush push plug-in's binding: keeps the alias and tags the game registers; no push service.
namespace JPush
{
    public static class JPushBinding
    {
        public static string alias, tags;
        public static void setAlias(string alias) { JPushBinding.alias = alias; }
        public static void setTags(string tags) { JPushBinding.tags = tags; }
    }
}
