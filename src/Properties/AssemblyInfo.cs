using System.Reflection;

[assembly: AssemblyVersion("3.1.2.2")]
[assembly: AssemblyTitle("Intuit.Spc.Foundations.Subsystem.DataAccessUtil")]
