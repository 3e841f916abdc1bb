/*
 * Report table node holding field, group and row collections, plus a name and a description that
 * raise change notifications when set. Children merges Fields and Groups into one list for binding
 * and is left out of XML serialization. Accept dispatches to the visitor's table method.
 */
using System;
using System.Collections;
using System.Windows.Data;
using System.Xml.Serialization;
using ReportGeneratorTemplate.Lists;
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate.DTOs
{
    public class TABLE : Element
    {
        string mName = "";
        string mDescription = "";

        public TABLE()
        {
        }
        public SObservableCollection<FIELD> Fields { get; set; }

        public SObservableCollection<GROUP> Groups { get; set; }

        public SObservableCollection<TR> TRs { get; set; }

        public string TableId { get; set; }
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Name"));
            }
        }
        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
                // Leading and trailing whitespace is removed before notifying, so " Flow " is
                // stored as "Flow".
                mDescription = mDescription.Trim();
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Description"));
            }
        }

        [XmlIgnore]
        public IList Children
        {
            get
            {
                // The list is built on each get, so it wraps whatever Fields and Groups instances
                // are current at that moment; replacing either collection later needs a fresh
                // read.
                var children = new CompositeCollection
                {
                    new CollectionContainer {Collection = Fields},
                    new CollectionContainer {Collection = Groups}
                };
                return children;

            }
        }

        public override void Accept(IVisitor visitor)
        {
            visitor.visitTABLE(this);
        } 
    }
}
