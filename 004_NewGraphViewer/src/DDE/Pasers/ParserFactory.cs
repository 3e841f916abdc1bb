/*
 * Chooses the parser class for a component type code by exact, case-sensitive comparison against a
 * fixed list of nine codes, and returns a new instance on each call. Any other code, including
 * lower-case forms of the listed ones, yields null, so callers must check the result before
 * calling Initialise.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
   public static class ParserFactory
   {
      public static AbstractParser GetParser( string type )
      {
         AbstractParser lParser = null;

         // A null type throws here, because Equals is called on it.
         if( type.Equals( "PIPE", StringComparison.CurrentCulture ) )
         {
            lParser = new PipeParser();
         }
         else if( type.Equals( "SWCH", StringComparison.CurrentCulture ) )
         {
            lParser = new SwitchParser();
         }
         else if( type.Equals( "PUMP", StringComparison.CurrentCulture ) )
         {
            lParser = new PumpParser();
         }
         else if( type.Equals( "IPMP", StringComparison.CurrentCulture ) )
         {
            lParser = new InertialPumpParser();
         }
         else if( type.Equals( "TPMP", StringComparison.CurrentCulture ) )
         {
            lParser = new TurboPumpParser();
         }
         else if( type.Equals( "VALV", StringComparison.CurrentCulture ) )
         {
            lParser = new ValveParser();
         }
         else if( type.Equals( "CAPI", StringComparison.CurrentCulture ) )
         {
            lParser = new TwoNodeCaissonParser();
         }
         else if( type.Equals( "GPLC", StringComparison.CurrentCulture ) )
         {
            lParser = new PressureLossParser();
         }
         else if( type.Equals( "LSRV", StringComparison.CurrentCulture ) )
         {
            lParser = new LiquidSurgeParser();
         }

         return lParser;
      }
   }
}
