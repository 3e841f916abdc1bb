/*
 * Base for parsers that turn a split request into a Category and a Title, then use them to pick
 * one result series out of a ResultsDTO. A subclass's Initialise must run first, because both
 * lookups filter on the Category and Title it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ResultReader.DTO;

namespace GraphViewer.DDE.Pasers
{
   public abstract class AbstractParser
   {
      public string Category { get; set; }
      public string Title { get; set; }
      public bool AllVariables { get; set; }

      public abstract void Initialise( string[] parts, bool isXml );

      public virtual TitlesDTO GetGraphTitle( ResultsDTO lDto )
      {
         TitlesDTO dto = null;

         // A match needs exactly one ROI whose title ends with Category and, inside it, exactly
         // one title that starts with Title; zero or several matches at either step give null.
         List<RoisDTO> lRoisDTOList = lDto.RoisCollection.Where( rDto => rDto.Title.EndsWith( Category, StringComparison.CurrentCultureIgnoreCase ) ).ToList();
         if( lRoisDTOList.Count == 1 )
         {
            List<TitlesDTO> lTitlesDTOList = lRoisDTOList[ 0 ].Titles.Where( tDto => tDto.Title.StartsWith( Title, StringComparison.CurrentCultureIgnoreCase ) ).ToList();
            if( lTitlesDTOList.Count == 1 )
            {
               dto = lTitlesDTOList[ 0 ];
            }
         }

         return dto;
      }

      public virtual RoisDTO GetRois( ResultsDTO lDto )
      {
         List<RoisDTO> lRoisDTOList = lDto.RoisCollection.Where( rDto => rDto.Title.EndsWith( Category, StringComparison.CurrentCultureIgnoreCase ) ).ToList();
         if( lRoisDTOList.Count == 1 )
         {
            return lRoisDTOList[ 0 ];
         }

         return null;
      }
   }
}
