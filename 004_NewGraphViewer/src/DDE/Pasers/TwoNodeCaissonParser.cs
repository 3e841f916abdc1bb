/*
 * Maps a two-node caisson request to a Category from parts[1], and the code in parts[2] to one of
 * ten variable titles, or to all variables for 523.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
   public class TwoNodeCaissonParser : AbstractParser
   {
      public override void Initialise( string[] parts, bool isXml )
      {
         Category = String.Format( "of two-node caisson {0}", parts[ 1 ] );

         if( parts[ 2 ].Equals( "1" ) )
         {
            // Under isXml, codes 1 and 2 use titles that name a position instead of the word
            // inlet.
            Title = isXml ? "pressure at 0.0 metres" : "inlet pressure";
         }
         else if( parts[ 2 ].Equals( "2" ) )
         {
            Title = isXml ? "flowrate at 0.0 metres" : "inlet flowrate";
         }
         else if( parts[ 2 ].Equals( "3" ) )
         {
            Title = "outlet pressure";
         }
         else if( parts[ 2 ].Equals( "4" ) )
         {
            Title = "outlet flowrate";
         }
         else if( parts[ 2 ].Equals( "5" ) )
         {
            Title = "proportional valve opening";
         }
         else if( parts[ 2 ].Equals( "6" ) )
         {
            Title = "mass of air";
         }
         else if( parts[ 2 ].Equals( "7" ) )
         {
            Title = isXml ? "volume of air" : "volume of air (vapour)";
         }
         else if( parts[ 2 ].Equals( "8" ) )
         {
            Title = "position of fluid surface";
         }
         else if( parts[ 2 ].Equals( "9" ) )
         {
            // With isXml true, codes 5 and 9 yield the same title, so both find the same series.
            Title = isXml ? "proportional valve opening" : "setting";
         }
         else if( parts[ 2 ].Equals( "10" ) )
         {
            Title = "internal air pressure";
         }
         else if( parts[ 2 ].Equals( "523" ) )
         {
            Title = "all variables";
            AllVariables = true;
         }
      }
   }
}
