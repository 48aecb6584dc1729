// VoBaSwf: a namespace the old shop files import; none of its types is used.
namespace VoBaSwf { }
