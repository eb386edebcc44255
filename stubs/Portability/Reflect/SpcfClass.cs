// Stand-in for the Spc Foundations Portability layer, which is not part of this repository.
using System;

namespace Intuit.Spc.Foundations.Portability.Reflect
{
    /// <summary>A portable handle on a type; two handles are equal when their types are.</summary>
    public sealed class SpcfClass
    {
        private readonly Type mType;

        private SpcfClass(Type type)
        {
            mType = type;
        }

        public static SpcfClass CreateInstance(Type type)
        {
            SpcfParamValidator.CheckIsNotNull(type, "type");
            return new SpcfClass(type);
        }

        public Type EncapsulatedType
        {
            get { return mType; }
        }

        public override bool Equals(object obj)
        {
            SpcfClass other = obj as SpcfClass;
            return other != null && mType == other.mType;
        }

        public override int GetHashCode()
        {
            return mType.GetHashCode();
        }
    }
}
