/*
 * Hands out shared AxisDTO objects, caching one per unit string for Y axes and one per unit string
 * for X axes in static dictionaries that live for the whole process. Two static properties
 * alternate axis sides on every read, so each caller that asks for a position flips the state the
 * next caller sees. All state here is static and shared by every caller.
 */
using ResultReader.DTO;
using System;
using System.Collections.Generic;

namespace ResultReader.Factories
{
    public static class DataDtoFactory
    {
        /// <summary>
        /// Y-axis cache keyed by the unit text with all spaces removed; nothing in this class
        /// removes entries.
        /// </summary>
        private static Dictionary<string, AxisDTO> mYDtos = new Dictionary<string,AxisDTO>();
        private static Dictionary<string, AxisDTO> mXDtos = new Dictionary<string,AxisDTO>();
        

        /// <summary>
        /// Side handed out by the next read of YAxisPosition; starts at Left.
        /// </summary>
        private static string mLastYAxisPosition = "Left";
        /// <summary>
        /// Reading has a side effect: each get returns the stored side and flips it, so successive
        /// reads give Left, Right, Left, Right, and reading it twice for one axis skips a side.
        /// </summary>
        public static string YAxisPosition
        {
            get
            {
                var returnString = mLastYAxisPosition;
                if(mLastYAxisPosition.Equals("Left"))
                {
                    mLastYAxisPosition = "Right";
                    return returnString;
                }
                else
                {
                    mLastYAxisPosition = "Left";
                    return returnString;
                }

            }

        }

        private static string mLastXAxisPosition = "Bottom";
        /// <summary>
        /// Same toggle for X: reads give Bottom, Top, Bottom, and so on.
        /// </summary>
        public static string XAxisPosition
        {
            get
            {
                var returnString = mLastXAxisPosition;
                if (mLastXAxisPosition.Equals("Bottom"))
                {
                    mLastXAxisPosition = "Top";
                    return returnString;
                }
                else
                {
                    mLastXAxisPosition = "Bottom";
                    return returnString;
                }

            }
        }



        /// <summary>
        /// Returns the cached Y AxisDTO for these units or creates and caches a new one. The key
        /// drops spaces, so "mm / s" and "mm/s" share one object whose AxisTitle and key keep the
        /// first caller's spelling. A null argument throws NullReferenceException from Replace.
        /// </summary>
        public static AxisDTO GetYDataDto(string axisUnits)
        {     
            String key = axisUnits.Replace(" ", "");
            AxisDTO returnDTO = null;
            if (mYDtos.ContainsKey(key))
            {
                returnDTO = mYDtos[key];
            }
            else
            {
                returnDTO = new AxisDTO();
                returnDTO.AxisTitle = axisUnits;
                returnDTO.key = axisUnits;
                mYDtos.Add(key, returnDTO);
            }
            
            return returnDTO;

        }
        /// <summary>
        /// X-axis counterpart of GetYDataDto with its own cache, so the same units give different
        /// objects for X and for Y.
        /// </summary>
        public static AxisDTO GetXDataDto(string axisUnits)
        {
            String key = axisUnits.Replace(" ", "");
            AxisDTO returnDTO = null;
            if (mXDtos.ContainsKey(key))
            {
                returnDTO = mXDtos[key];
            }
            else
            {
                returnDTO = new AxisDTO();
                returnDTO.AxisTitle = axisUnits;
                returnDTO.key = axisUnits;
                mXDtos.Add(key, returnDTO);
            }

            return returnDTO;

        }

       
    }
}
