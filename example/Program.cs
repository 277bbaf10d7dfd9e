using System;
using SqlDictionary;

namespace Example
{
    /// <summary>
    /// Uses the store on the database path given as the argument; run it twice to see the count go up.
    /// </summary>
    class Program
    {
        static void Main(String[] Args)
        {
            String DataBasePath = Args[0];

            var Runs = new SqlEnumVar<int>("Runs", 0, DataBasePath);
            Runs.Set(Runs + 1);
            Console.WriteLine("Runs: " + Runs.Value);

            var Names = new SqlDictionary<String>(DataBasePath);
            Names["Greeting"] = "Hello";
            Names.Set("Farewell", "Goodbye");
            Console.WriteLine("Names: " + String.Join(", ", Names.GetKeys()) + " = " + String.Join(", ", Names.GetValues()));

            var Interop = new SqlDictionaryInterop(DataBasePath);
            Interop.Create("Pi", 3.14);
            Console.WriteLine("Pi: " + Interop.Get<double>("Pi") + ", Greeting: " + Interop.Get<String>("Greeting"));
        }
    }
}
