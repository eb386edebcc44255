// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
namespace Intuit.Spc.Foundations.Portability
{
    /// <summary>Base of the framework's enumerations that are identified by a number.</summary>
    public abstract class SpcfIdentifierEnum
    {
        private readonly int mId;

        protected SpcfIdentifierEnum(int id)
        {
            mId = id;
        }

        public int Id
        {
            get { return mId; }
        }
    }

    /// <summary>The architecture modules that report errors; the number is this stand-in's own.</summary>
    public sealed class SpcfArchitectureModuleEnum : SpcfIdentifierEnum
    {
        public static readonly SpcfArchitectureModuleEnum DataAccess = new SpcfArchitectureModuleEnum(1);

        private SpcfArchitectureModuleEnum(int id) : base(id)
        {
        }
    }
}
