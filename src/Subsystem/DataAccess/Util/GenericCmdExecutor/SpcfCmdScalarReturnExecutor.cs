namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.GenericCmdExecutor
{
	using Intuit.Spc.Foundations.Portability;
	using Intuit.Spc.Foundations.Portability.Logging;
	using NHibernate;
	using ISession = NHibernate.ISession;
	using Iesi.Collections;
	using Dm = Intuit.Spc.Foundations.Subsystem.DataModel.Framework.Domainmodel;
	using Core = Intuit.Spc.Foundations.Portability.Collections;
	using Intuit.Spc.Foundations.Subsystem.DataModel.Framework.Domainmodel;
}
