/*
 * Empty abstract base; its protected constructor allows creation only through subclasses.
 */
using ReportGeneratorTemplate.Properties;

namespace ReportGeneratorTemplate.DocumentCreators
{
    public abstract class AbstractDocumentCreator
    {
        protected AbstractDocumentCreator()
        {
        }
    }
}
