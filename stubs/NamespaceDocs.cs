// Stand-in for the Spc Foundations namespaces that this subsystem's files import but whose types it does not use.
// A namespace of another assembly is only visible when a type lives in it.
namespace Intuit.Spc.Foundations.Commons
{
    class NamespaceDoc
    {
    }
}

namespace Intuit.Spc.Foundations.Portability.Logging
{
    class NamespaceDoc
    {
    }
}

namespace Intuit.Spc.Foundations.Portability.Util
{
    class NamespaceDoc
    {
    }
}

namespace Intuit.Spc.Foundations.Subsystem.DataModel.Framework.Domainmodel
{
    class NamespaceDoc
    {
    }
}
