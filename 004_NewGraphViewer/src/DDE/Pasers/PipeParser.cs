/*
 * Reads five parts, unlike the other parsers: parts[0] and parts[2] form the Category, parts[1]
 * chooses a time graph ("t") or a distance graph ("x"), parts[3] is the variable code and parts[4]
 * is a number whose meaning depends on the graph type. GetGraphTitle sends the lookup to one of
 * two searches; any other graph letter returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ResultReader.DTO;

namespace GraphViewer.DDE.Pasers
{
   public class PipeParser : AbstractParser
   {
      #region Members
      private string mGraphType;
      /// <summary>
      /// For time graphs, a fraction that picks a position among the matching titles; for distance
      /// graphs, a threshold compared with the leading number of each distance graph title.
      /// </summary>
      private double mValue;
      #endregion

      public override void Initialise( string[] parts, bool isXml )
      {
         AllVariables = false;

         Category = "of " + parts[ 0 ] + " " + parts[ 2 ];

         if( parts[ 3 ].Equals( "1" ) )
         {
            Title = "pressure";
         }
         else if( parts[ 3 ].Equals( "2" ) )
         {
            Title = "flowrate";
         }
         else if( parts[ 3 ].Equals( "3" ) )
         {
            Title = "cavity volume";
         }
         else if( parts[ 3 ].Equals( "526" ) )
         {
            Title = "all variables";
            AllVariables = true;
         }

         this.mGraphType = parts[ 1 ];
         // Parsed with the invariant culture, so a decimal point is expected whatever the
         // machine's locale; non-numeric text throws FormatException.
         this.mValue = Double.Parse( parts[ 4 ], CultureInfo.InvariantCulture );
      }

      public override TitlesDTO GetGraphTitle( ResultsDTO lDto )
      {
         TitlesDTO dto = null;

         if( mGraphType.Equals( "t", System.StringComparison.CurrentCultureIgnoreCase ) )
         {
            dto = this.findTimeGraph( lDto );
         }
         else if( mGraphType.Equals( "x", System.StringComparison.CurrentCultureIgnoreCase ) )
         {
            dto = this.findDistanceGraph( lDto );
         }

         return dto;
      }

      private TitlesDTO findDistanceGraph( ResultsDTO lDto )
      {
         TitlesDTO dto = null;

         var split = Category.Split( ' ' );
         // Takes the third space-separated word of Category, which is parts[2] as long as parts[0]
         // contains no spaces.
         var pipeLabel = split[ 2 ];

         var movieRoisDTO = lDto.MovieRoisCollection.Where( rDto => string.Equals( rDto.PipeNumber, pipeLabel, StringComparison.CurrentCultureIgnoreCase ) ).SingleOrDefault();
         if( movieRoisDTO != null )
         {
            var movieTitlesDto = movieRoisDTO.Titles.Where( tDto => tDto.Title.StartsWith( this.Title, StringComparison.CurrentCultureIgnoreCase ) ).SingleOrDefault();
            if( movieTitlesDto != null )
            {
               // Picks the first distance graph, in collection order, whose leading number is at
               // least mValue: for graphs titled 0.0, 5.0 and 10.0 and a value of 4 it picks 5.0,
               // and a value above 10 gives null.
               dto = movieTitlesDto.DistanceGraphDTOs.Where( aDto => double.Parse( aDto.Title.Split( ' ' )[ 0 ] ) >= mValue ).FirstOrDefault();
            }
         }

         return dto;
      }

      private TitlesDTO findTimeGraph( ResultsDTO lDto )
      {
         TitlesDTO dto = null;
         RoisDTO lRoisDTO = lDto.RoisCollection.Where( rDto => rDto.Title.EndsWith( Category, StringComparison.CurrentCultureIgnoreCase ) ).SingleOrDefault();
         if( lRoisDTO != null )
         {
            List<TitlesDTO> lTitlesDTOList = lRoisDTO.Titles.Where( tDto => tDto.Title.StartsWith( Title, StringComparison.CurrentCultureIgnoreCase ) ).ToList();
            if( lTitlesDTOList.Count > 0 )
            {
               // Scales the fraction by the match count and clamps to the last index: with 4
               // matches, 0.5 gives index 2, and 1.0 gives 4, which is clamped to 3.
               var pos = ( int )( lTitlesDTOList.Count * mValue );
               pos = Math.Min( pos, lTitlesDTOList.Count - 1 );
               dto = lTitlesDTOList[ pos ];
            }
         }

         return dto;
      }
   }
}
