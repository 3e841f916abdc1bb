/*
 * Extends DescriptionAttribute with a title: the description goes to the base class, and the
 * title, empty unless given, is exposed through the overridable Title property. Default carries
 * both as empty strings.
 */
using System.ComponentModel;

namespace ScenarioManager.Infrastructure.Attributes
{
    public class NorrelixDescriptionTitleAttribute : DescriptionAttribute
    {
        public static readonly NorrelixDescriptionTitleAttribute Default = new NorrelixDescriptionTitleAttribute();

        public NorrelixDescriptionTitleAttribute() : this(string.Empty)
        {
        }

        public NorrelixDescriptionTitleAttribute(string description, string title = "") : base(description)
        {
            TitleValue = title;
        }

        #region Properties

        public virtual string Title => TitleValue;

        protected string TitleValue { get; private set; }

        #endregion
    }
}
