/*
 * Maps a turbo pump request to a Category from parts[1] and a variable Title from the code in
 * parts[2]; codes 5 and 6 change wording with isXml.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
   public class TurboPumpParser : AbstractParser
   {
      public override void Initialise( string[] parts, bool isXml )
      {
         Category = String.Format( "of turbo pump {0}", parts[ 1 ] );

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
            Title = isXml ? "pump proportional speed" : "setting";
         }
         else if( parts[ 2 ].Equals( "6" ) )
         {
            Title = isXml ? "rotation speed" : "speed";
         }
         else if( parts[ 2 ].Equals( "7" ) )
         {
            // Unlike the inertial pump parser, code 7 here is a single torque title, and there is
            // no code 8.
            Title = "torque";
         }
         else if( parts[ 2 ].Equals( "523" ) )
         {
            Title = "all variables";
            AllVariables = true;
         }
      }
   }
}
