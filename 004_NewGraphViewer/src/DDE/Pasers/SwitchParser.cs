/*
 * Maps an ON/OFF switch request to its Category from parts[1], and the code in parts[2] to one of
 * two variable titles, or to all variables for code 523; none of the titles depend on isXml.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
   public class SwitchParser : AbstractParser
   {
      public override void Initialise( string[] parts, bool isXml )
      {
         Category = String.Format( "of ON/OFF switch {0}", parts[ 1 ] );

         if( parts[ 2 ].Equals( "1" ) )
         {
            Title = "input variable";
         }
         else if( parts[ 2 ].Equals( "2" ) )
         {
            Title = "output pressure";
         }
         else if( parts[ 2 ].Equals( "523" ) )
         {
            Title = "all variables";
            AllVariables = true;
         }
      }
   }
}
