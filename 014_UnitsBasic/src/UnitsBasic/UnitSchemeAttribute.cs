/*
 * Tags a unit class with the schemes it belongs to; the getter hands back the very array passed to
 * the params constructor.
 */
using System;

namespace NormeMex.Utility.UnitsBasic
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UnitSchemeAttribute : Attribute
    {
        private UnitScheme[] _UnitSchemes;

        public UnitSchemeAttribute(params UnitScheme[] unitSchemes) : base()
        {
            _UnitSchemes = unitSchemes;
        }

        public UnitScheme[] UnitSchemes
        {
            get { return _UnitSchemes; }
        }



    }
}
