using System;
using System.Reflection;
using TorvaVel;

// The build facts of this example program, as the product's own programs declare theirs.
// It is unsigned and its LocalSetupTag is its own, so the library hands it the client certificate.
[assembly: AssemblyBuildDate("12/13/2026")]
[assembly: ThinClient(false)]
[assembly: CoBrandProduct(false)]
[assembly: IsCustomBuildSetup(false)]
[assembly: ProductSignupLink("https://example.com/signup")]
[assembly: LocalSetupTag("example-local-setup")]

namespace id_win
{
    class Program
    {
        static void Main(string[] args)
        {
            Assembly self = Assembly.GetEntryAssembly();
            Console.WriteLine("BuildDate: " + self.GetCustomAttribute<AssemblyBuildDate>().BuildDate);
            Console.WriteLine("IsThinClient: " + self.GetCustomAttribute<ThinClient>().IsThinClient);
            Console.WriteLine("IsCoBrand: " + self.GetCustomAttribute<CoBrandProduct>().IsCoBrand);
            Console.WriteLine("IsCustomBuild: " + self.GetCustomAttribute<IsCustomBuildSetup>().IsCustomBuild);
            Console.WriteLine("SignupLink: " + self.GetCustomAttribute<ProductSignupLink>().SignupLink);
            Console.WriteLine("LocalSetup: " + self.GetCustomAttribute<LocalSetupTag>().LocalSetup);

            BriveDorConst cert = new BriveDorConst();
            Print("GetCert", cert.GetCert());
            Print("S_GetCert", cert.S_GetCert());

            foreach (string message in args)
            {
                BriveDorConst.Write_Log(message);
            }
        }

        static void Print(string name, string value)
        {
            Console.WriteLine(name + ": " + value.Length + " characters, " + value.Substring(0, Math.Min(20, value.Length)) + "...");
        }
    }
}
