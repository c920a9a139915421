/*
 * Code-behind for a control whose button exports the whole catalog as a Word bibliography file.
 * The click handler reads every catalog item inside one unit of work and maps titles and author
 * names into Source and Author objects. It then renders them through Sources and writes the text
 * to the path typed into exportPath.
 */
using ExportWordBibModule.SchemaImplementation;
using DataStore;
using DataStore.Repositories;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Infrastructure.CurrentData;
using Unity;
using System.IO;
using DataStore.Domain;

namespace ExportWordBibModule.Views
{
    /// <summary>
    /// Interaction logic for ExportWordBib.xaml
    /// </summary>
    public partial class ExportWordBib : UserControl
    {
        private IDatabase _database;

        public ExportWordBib()
        {
            InitializeComponent();

            // The database is resolved from the shared container when the control is built, so the
            // container must be set up before then.
            _database = Current.Container.Resolve<IDatabase>();
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            Sources sources = new Sources();
            
            // All reads from the catalog happen inside this block; after disposal only the copied
            // strings are used.
            using (var unitOfWork = _database.CreateUnitOfWork()) {
                var catalogItemRepository = new CatalogItemRepository(unitOfWork);
                var items = catalogItemRepository.All;
                foreach (CatalogItem catalogItem in items) {
                    Source source = new Source {BookTitle = catalogItem.Title};
                    foreach (DataStore.Domain.Author author in catalogItem.Authors) {
                        // Only first and last names are copied, so Middle stays unset on every
                        // exported author.
                        SchemaImplementation.Author catalogAuthor = new SchemaImplementation.Author {
                            First = author.FirstName,
                            Last = author.LastName
                        };
                        source.Authors.Add(catalogAuthor);
                    }
                    sources.Source.Add(source);
                }
            }

            // write to file
            var renderedXml = sources.Render();
            // false overwrites any existing file at the typed path. The file is written as UTF-8.
            // An empty, invalid or unwritable path is reported, not thrown.
            try {
                using (var sw = new StreamWriter(exportPath.Text, false, System.Text.Encoding.UTF8)) {
                    sw.Write(renderedXml);
                }
            }
            catch (System.Exception ex) when (ex is IOException || ex is System.ArgumentException || ex is System.UnauthorizedAccessException) {
                MessageBox.Show("The bibliography could not be written: " + ex.Message, "Export to Word Bibliography");
            }
        }
    }
}
