/*
 * Builds the relief-valve Category from parts[1] and picks one of its variable titles from the
 * code in parts[2]; code 523 marks all variables.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
   public class LiquidSurgeParser : AbstractParser
   {
      public override void Initialise( string[] parts, bool isXml )
      {
         // Category is later matched with EndsWith against ROI titles, so changing this text
         // changes which ROI is found.
         Category = String.Format( "of relief valve {0}", parts[ 1 ] );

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
            Title = "accumulated volume";
         }
         else if( parts[ 2 ].Equals( "6" ) )
         {
            // Code 6 alone depends on isXml; every other code maps to one fixed title.
            Title = isXml ? "valve proportional opening" : "setting";
         }
         else if( parts[ 2 ].Equals( "523" ) )
         {
            Title = "all variables";
            AllVariables = true;
         }
      }
   }
}
