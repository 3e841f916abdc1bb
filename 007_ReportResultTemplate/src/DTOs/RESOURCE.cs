/*
 * Models a named resource that nests infos, parameters, tables and further resources, forming a
 * recursive tree. Name and Description only store the value and raise PropertyChanged, without the
 * UpdateCustomNode call PARAM makes. Children merges the four child lists into one list for
 * display.
 */
using System.Collections;
using System.Windows.Data;
using System.Xml.Serialization;
using System.ComponentModel;
using ReportGeneratorTemplate.Lists;
using ReportGeneratorTemplate.PageCreators;

namespace ReportGeneratorTemplate.DTOs {
    public class RESOURCE : Element
    {
        private string mName = "";
        private string mDescription = "";

        public RESOURCE()
        {
        }
        
        public string Name
        {
            get { return mName; }
            set
            {
                mName = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }
        
        public string Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Description"));
            }
        }
        
        public SObservableCollection<INFO> Informations { get; set; }
        
        public SObservableCollection<PARAM> Parameters { get; set; }
        
        public SObservableCollection<TABLE> Tables { get; set; }
        
        public SObservableCollection<RESOURCE> Resources { get; set; }

        /// <summary>
        /// Builds a fresh CompositeCollection on every read, ordered infos, parameters, tables,
        /// resources; XmlIgnore keeps this derived view out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public IList Children
        {
            get
            {
                var compositeCollection = new CompositeCollection();

                // The containers take the collection objects present at this read, so a list
                // property replaced later is only seen after Children is read again.
                compositeCollection.Add(new CollectionContainer { Collection = Informations });
                compositeCollection.Add(new CollectionContainer { Collection = Parameters });
                compositeCollection.Add(new CollectionContainer { Collection = Tables });
                compositeCollection.Add(new CollectionContainer { Collection = Resources });

                return compositeCollection;
            }
        }

        public override void Accept(IVisitor visitor)
        {
            visitor.visitRESOURCE(this);
        }
    }
}
