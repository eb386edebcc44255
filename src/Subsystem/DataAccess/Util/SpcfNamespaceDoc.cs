/*
 * Declares an empty class in this namespace; it has no members, state or behavior.
 */
namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util
{
	using ISession = NHibernate.ISession;
	using Iesi.Collections;
	using Intuit.Spc.Foundations.Portability.Logging;
	using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query;

	class NamespaceDoc{
	}
}
