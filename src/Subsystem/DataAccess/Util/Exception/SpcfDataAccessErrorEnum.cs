/*
 * Closed set of data-access error codes. Each code is a static readonly instance built once, when
 * the type is initialized, with a fixed integer id handed to the SpcfIdentifierEnum base. The
 * private constructor stops other code from creating further values, so callers compare against
 * these fields. The ids sit in three separate ranges: 1 to 13, 100 to 110 and 500 to 502.
 */
using System;
using System.Dynamic;
using Iesi.Collections.Generic;
using System.Linq.Expressions;
using System.Security;
using Intuit.Spc.Foundations;
using Intuit.Spc.Foundations.Commons;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Reflect;
using Intuit.Spc.Foundations.Portability.Text;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Exceptions;
using NHibernate.Id;
using NHibernate.Linq;

namespace Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Exception
{
    public sealed class SpcfDataAccessErrorEnum : SpcfIdentifierEnum
    {

        /// <summary>
        /// Private, so the instances declared below are the only ones that can exist; the id is
        /// passed to the base unchanged.
        /// </summary>
        private SpcfDataAccessErrorEnum(Int32 id) : base(id)
        {
        }

        /// <summary>
        /// First block: ids 1 to 13, consecutive with no gaps.
        /// </summary>
        public static readonly SpcfDataAccessErrorEnum MetamodelConstraint = new SpcfDataAccessErrorEnum(1);
        public static readonly SpcfDataAccessErrorEnum ModelConstraint = new SpcfDataAccessErrorEnum(2);
        public static readonly SpcfDataAccessErrorEnum CircularDependency = new SpcfDataAccessErrorEnum(3);
        public static readonly SpcfDataAccessErrorEnum MetadataInconsistency = new SpcfDataAccessErrorEnum(4);
        public static readonly SpcfDataAccessErrorEnum UndefinedType = new SpcfDataAccessErrorEnum(5);
        public static readonly SpcfDataAccessErrorEnum DuplicateType = new SpcfDataAccessErrorEnum(6);
        public static readonly SpcfDataAccessErrorEnum UndefinedProperty = new SpcfDataAccessErrorEnum(7);
        public static readonly SpcfDataAccessErrorEnum DuplicateProperty = new SpcfDataAccessErrorEnum(8);
        public static readonly SpcfDataAccessErrorEnum TypeMismatch = new SpcfDataAccessErrorEnum(9);
        public static readonly SpcfDataAccessErrorEnum PropertyAlreadySet = new SpcfDataAccessErrorEnum(10);
        public static readonly SpcfDataAccessErrorEnum InvalidSyntax = new SpcfDataAccessErrorEnum(11);
        public static readonly SpcfDataAccessErrorEnum PartialLoad = new SpcfDataAccessErrorEnum(12);
        public static readonly SpcfDataAccessErrorEnum DelegatedLogicFailure = new SpcfDataAccessErrorEnum(13);
        /// <summary>
        /// Second block: it starts at 100 rather than continuing from 13 and runs without gaps to
        /// 110.
        /// </summary>
        public static readonly SpcfDataAccessErrorEnum UnsupportedDatabase = new SpcfDataAccessErrorEnum(100);
        public static readonly SpcfDataAccessErrorEnum DatabaseError = new SpcfDataAccessErrorEnum(101);
        public static readonly SpcfDataAccessErrorEnum TransactionNotStarted = new SpcfDataAccessErrorEnum(102);
        public static readonly SpcfDataAccessErrorEnum QueryError = new SpcfDataAccessErrorEnum(103);
        public static readonly SpcfDataAccessErrorEnum CallbackError = new SpcfDataAccessErrorEnum(104);
        public static readonly SpcfDataAccessErrorEnum PropertyAccessorError = new SpcfDataAccessErrorEnum(105);
        public static readonly SpcfDataAccessErrorEnum MappingError = new SpcfDataAccessErrorEnum(106);
        public static readonly SpcfDataAccessErrorEnum StaleStateError = new SpcfDataAccessErrorEnum(107);
        public static readonly SpcfDataAccessErrorEnum DynamicEntityDataError = new SpcfDataAccessErrorEnum(108);
        public static readonly SpcfDataAccessErrorEnum UnmappedType = new SpcfDataAccessErrorEnum(109);
        public static readonly SpcfDataAccessErrorEnum LazyInitializationFailure = new SpcfDataAccessErrorEnum(110);
        /// <summary>
        /// Last block: it starts at 500 and holds three values, 500 to 502. Across all three
        /// blocks, no two fields share an id, so a new member should take a number not already used
        /// here.
        /// </summary>
        public static readonly SpcfDataAccessErrorEnum NotInitialized = new SpcfDataAccessErrorEnum(500);
        public static readonly SpcfDataAccessErrorEnum AlreadyInitialized = new SpcfDataAccessErrorEnum(501);
        public static readonly SpcfDataAccessErrorEnum InitializationFailure = new SpcfDataAccessErrorEnum(502);
    }
}
