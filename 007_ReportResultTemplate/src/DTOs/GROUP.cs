/*
 * Group node that holds parameters, fields and nested groups. Its Name and Description are written
 * through to the custom XML part the same way as in FIELD.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using ReportGeneratorTemplate.PageCreators;
using System.Xml.Serialization;
using System.Windows.Data;
using ReportGeneratorTemplate.Lists;

namespace ReportGeneratorTemplate.DTOs
{
    public class GROUP : Element
    {
        public GROUP() : base()
        { 
           
        }

        public SObservableCollection<FIELD> Fields
        { get;
            set; 
        }

        public SObservableCollection<PARAM> Parameters
        {
            get;
            set;
        }

        public SObservableCollection<GROUP> Groups
        {
            get;
            set; 
        }

        /// <summary>
        /// Not serialized. A new CompositeCollection is built on each read, listing Parameters
        /// first, then Fields, then Groups, so a bound view shows them in that order.
        /// </summary>
        [XmlIgnore]
        public IList Children
        {
            get
            {
                return new CompositeCollection() 
                { 
                    new CollectionContainer(){ Collection = Parameters},
                    new CollectionContainer(){ Collection = Fields}, 
                    new CollectionContainer(){ Collection = Groups} 
                };
            }
        }

        private string mName = "";
        public  string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                // The write goes to the name attribute under XPath and happens before
                // PropertyChanged is raised.
                UpdateCustomNode(value, XPath + "/@name");
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        private string mDescription = "";
        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
                UpdateCustomNode(value, XPath + "/DESCRIPTION");
                OnPropertyChanged(new PropertyChangedEventArgs("Description"));
            }
        }
    }
}
