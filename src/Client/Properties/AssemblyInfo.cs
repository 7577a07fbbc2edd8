using System.Reflection;

// Read by App.Product, App.Copyright and App.Version.
[assembly: AssemblyProduct("Checkers")]
[assembly: AssemblyCopyright("Copyright © 2026")]
[assembly: AssemblyVersion("1.0.0.0")]
