using System;
using NormeMex.WarningsAndErrors;

// Looks up a known warning, a known error and an unknown ident.
class Program
{
    static void Main()
    {
        foreach (var ident in new[] { WarnErrsFixed.WARN0011, WarnErrsFixed.ERR0116, "WARN9876" })
        {
            IWarnErrFixedInfo info = WarnErrsFixed.Info(ident);
            Console.WriteLine($"{ident}: {info.WarnErrIdent} {info.Title} - {info.Description} ({info.Remedial})");
        }
    }
}
