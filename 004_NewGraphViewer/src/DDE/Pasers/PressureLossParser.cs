/*
 * Builds the generic pressure loss component Category from parts[1] and maps the code in parts[2]
 * to a variable title, with 523 selecting all variables.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
   public class PressureLossParser : AbstractParser
   {
      public override void Initialise( string[] parts, bool isXml )
      {
         Category = String.Format( "of gen. press. loss comp. {0}", parts[ 1 ] );

         if( parts[ 2 ].Equals( "1" ) )
         {
            Title = "inlet pressure";
         }
         else if( parts[ 2 ].Equals( "2" ) )
         {
            Title = "outlet pressure";
         }
         else if( parts[ 2 ].Equals( "3" ) )
         {
            Title = "inlet flowrate";
         }
         else if( parts[ 2 ].Equals( "4" ) )
         {
            Title = "outlet flowrate";
         }
         else if( parts[ 2 ].Equals( "5" ) )
         {
            // Code 5 is the only one whose wording depends on isXml.
            Title = isXml ? "pressure difference" : "pressure drop";
         }
         else if( parts[ 2 ].Equals( "523" ) )
         {
            Title = "all variables";
            AllVariables = true;
         }
      }
   }
}
