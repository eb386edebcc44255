/*
 * Tests a string-backed enum user type for NHibernate against a throwaway SQLite file. The factory
 * tests map Shipment.State through the user type with inline XML and create the schema. They then
 * compare what NHibernate writes with what raw SQLite connections read, and load rows inserted
 * directly. Other tests drive the user type alone: they set its parameters by dictionary and check
 * its CLR type, column length, and SQL and XML text forms. Dispose clears the SQLite connection
 * pools before deleting the file, because pooled connections can keep it open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util;
using Microsoft.Data.Sqlite;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.SqlTypes;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace Intuit.Spc.Foundations.Subsystem.DataAccessUtil.Tests
{
    public enum ShipmentState
    {
        Ordered,
        Shipped,
        Delivered
    }

    public class Shipment
    {
        /// <summary>
        /// Members are virtual so NHibernate can build proxies for the entity.
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// Nullable, so the tests can check that null is stored as a database NULL and read back as
        /// null.
        /// </summary>
        public virtual ShipmentState? State { get; set; }
    }

    /// <summary>NHibernate driver for Microsoft.Data.Sqlite, which NHibernate 5.7 does not ship.</summary>
    public class MicrosoftDataSqliteDriver : ReflectionBasedDriver
    {
        /// <summary>
        /// ReflectionBasedDriver loads the named assembly and creates connections and commands from
        /// the two type names by reflection.
        /// </summary>
        public MicrosoftDataSqliteDriver()
            : base("Microsoft.Data.Sqlite", "Microsoft.Data.Sqlite", "Microsoft.Data.Sqlite.SqliteConnection", "Microsoft.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql => true;
        public override bool UseNamedPrefixInParameter => true;
        public override string NamedPrefix => "@";
    }

    public class StringEnumUserTypeTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the GUID gives every test its own
        /// database file, and Dispose removes it afterwards.
        /// </summary>
        private readonly string mDatabase = Path.Combine(Path.GetTempPath(), "spcf-enum-" + Guid.NewGuid() + ".db");

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(mDatabase);
        }

        /// <summary>
        /// The assembly-qualified type name is put into the TypeName parameter as it stands.
        /// </summary>
        private static string Mapping(string typeName)
        {
            return "<hibernate-mapping xmlns='urn:nhibernate-mapping-2.2'>"
                + "<class name='" + typeof(Shipment).AssemblyQualifiedName + "' table='Shipment'>"
                + "<id name='Id'><generator class='assigned'/></id>"
                + "<property name='State' column='State'>"
                + "<type name='Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.SpcfStringEnumUserType, Intuit.Spc.Foundations.Subsystem.DataAccessUtil'>"
                + "<param name='TypeName'>" + typeName + "</param>"
                + "</type></property></class></hibernate-mapping>";
        }

        /// <summary>
        /// Returns the configuration without building it, so a test can pass a non-enum type and
        /// watch BuildSessionFactory fail.
        /// </summary>
        private Configuration Configure(Type enumType)
        {
            Configuration cfg = new Configuration();
            cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(SQLiteDialect).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(MicrosoftDataSqliteDriver).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionString, "Data Source=" + mDatabase);
            // Disables reading reserved words from database metadata while the configuration is
            // built.
            cfg.SetProperty(NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "none");
            return cfg.AddXml(Mapping(enumType.AssemblyQualifiedName));
        }

        private ISessionFactory BuildSessionFactory()
        {
            Configuration cfg = Configure(typeof(ShipmentState));
            // Create(false, true) skips printing the script and executes it, so the Shipment table
            // exists before any session opens.
            new SchemaExport(cfg).Create(false, true);
            return cfg.BuildSessionFactory();
        }

        /// <summary>
        /// Uses its own connection, bypassing NHibernate, so rows can hold text the user type would
        /// not write itself.
        /// </summary>
        private void Execute(string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + mDatabase))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the raw stored value; ExecuteScalar yields DBNull.Value when the column is NULL.
        /// </summary>
        private object ColumnOf(int id)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + mDatabase))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = "SELECT State FROM Shipment WHERE Id = " + id;
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Each load opens a new session, so the row is read from the database rather than from the
        /// saving session's cache.
        /// </summary>
        private static Shipment Load(ISessionFactory factory, int id)
        {
            using (ISession session = factory.OpenSession())
            {
                return session.Get<Shipment>(id);
            }
        }

        [Fact]
        public void EnumIsSavedAsItsNameAndLoadedBack()
        {
            using (ISessionFactory factory = BuildSessionFactory())
            {
                using (ISession session = factory.OpenSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    session.Save(new Shipment { Id = 1, State = ShipmentState.Shipped });
                    session.Save(new Shipment { Id = 2, State = null });
                    transaction.Commit();
                }

                Assert.Equal("Shipped", ColumnOf(1));
                Assert.Equal(DBNull.Value, ColumnOf(2));
                Assert.Equal(ShipmentState.Shipped, Load(factory, 1).State);
                Assert.Null(Load(factory, 2).State);

                // A lowercase name inserted directly must still load, so name matching is expected
                // to ignore case.
                Execute("INSERT INTO Shipment (Id, State) VALUES (3, 'delivered')");
                Assert.Equal(ShipmentState.Delivered, Load(factory, 3).State);

                // A name that is not a member must make the load throw HibernateException rather
                // than yield some default.
                Execute("INSERT INTO Shipment (Id, State) VALUES (4, 'Lost')");
                Assert.Throws<HibernateException>(() => Load(factory, 4));
            }
        }

        [Fact]
        public void MappingParametersSetTheEnumAndTheColumnLength()
        {
            SpcfStringEnumUserType type = new SpcfStringEnumUserType();
            // Only TypeName is given, so the column length must fall back to DefaultMaxLength.
            type.SetParameterValues(new Dictionary<string, string> { { SpcfStringEnumUserType.TypeNameParam, typeof(ShipmentState).AssemblyQualifiedName } });
            Assert.Equal(typeof(ShipmentState), type.ReturnedType);
            Assert.Equal(SpcfStringEnumUserType.DefaultMaxLength, ((StringSqlType)type.SqlTypes[0]).Length);

            // A later call with only MaxLength "20" sets the length to 20.
            type.SetParameterValues(new Dictionary<string, string> { { "MaxLength", "20" } });
            Assert.Equal(20, ((StringSqlType)type.SqlTypes[0]).Length);

            // Mapping string, which is not an enum, must be rejected with MappingException when
            // the factory is built.
            Assert.Throws<MappingException>(() => Configure(typeof(string)).BuildSessionFactory());
        }

        [Fact]
        public void EnumValuesAreWrittenAsSqlAndXml()
        {
            SpcfStringEnumUserType type = new SpcfStringEnumUserType();
            type.SetParameterValues(new Dictionary<string, string> { { SpcfStringEnumUserType.TypeNameParam, typeof(ShipmentState).AssemblyQualifiedName } });

            // SQL literals are quoted names, while XML strings are bare names.
            Assert.Equal("'Delivered'", type.ObjectToSQLString(ShipmentState.Delivered));
            Assert.Equal("Ordered", type.ToXMLString(ShipmentState.Ordered));
            Assert.Equal(ShipmentState.Ordered, type.FromXMLString(type.ToXMLString(ShipmentState.Ordered)));
            // FromXMLString also ignores case, and null survives the XML round trip as null.
            Assert.Equal(ShipmentState.Shipped, type.FromXMLString("SHIPPED"));
            Assert.Null(type.FromXMLString(type.ToXMLString(null)));
            Assert.True(type.Equals(ShipmentState.Shipped, ShipmentState.Shipped));
            // A value and null compare as different.
            Assert.False(type.Equals(ShipmentState.Shipped, null));
        }
    }
}
