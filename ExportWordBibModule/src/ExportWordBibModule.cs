using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Infrastructure.CurrentData;
using ExportWordBibModule.Views;
using DataStore;
using log4net;
using log4net.Core;
using log4net.Repository.Hierarchy;
using System.Windows.Input;
using Infrastructure.Services;
using Microsoft.WindowsAPICodePack.Dialogs;
using DataStore.Domain;
using DataStore.Repositories;
using ExportWordBibModule.SchemaImplementation;
using System.Text;
using System.IO;

namespace ExportWordBibModule
{
    public class ExportWordBibModule : IModule
    {
        #region Fields

        private readonly IRegionManager _regionManager;
        private readonly IUnityContainer _container;

        private IDatabase _database;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportWordBibModule"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="regionManager">The region manager.</param>
        public ExportWordBibModule(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        /// <summary>
        /// Registers the views of this module with the regions of the shell.
        /// </summary>
        private void RegisterViewsWithRegions()
        {
        }

        /// <summary>
        /// Registers the types and services with container.
        /// </summary>
        private void RegisterTypesAndServices()
        {
        }

        /// <summary>
        /// Registers commands to menues / toolbars in ribbon.
        /// </summary>
        private void RegisterExportMenu() {
            var exportButton = new Fluent.Button { Text = "Word Bibliography" };

            // The handler stays attached for the life of the module because the button is never
            // removed.
            exportButton.Click += WinBibExportPressed;
            
            var ribbonService = _container.Resolve<IRibbonService>();
            // Registration must run after the container can supply IRibbonService, which is why it
            // is called from Initialize rather than from the constructor.
            ribbonService.AddSplitMenuItem(RibbonMenu.ExportList, exportButton);
        }
        
        /// <summary>
        /// Handles export via MenuItem Export-WinBib.
        /// </summary>
        private void WinBibExportPressed(object sender, System.Windows.RoutedEventArgs args)
        {
            // The dialog is created for each press, so no state carries over between exports.
            CommonSaveFileDialog dialog = new CommonSaveFileDialog("BioExport");
            dialog.DefaultExtension = "xml";
            dialog.EnsurePathExists = true;
            dialog.EnsureValidNames = true;
            dialog.Title = "Export to Word Bibliography";
            dialog.Filters.Add(new CommonFileDialogFilter("XML", ".xml"));
            // Cancelling the dialog performs no export and writes no file.
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok) {
                Export(dialog.FileName);
            }
        }

        /// <summary>
        /// Notifies the module that it has be initialized.
        /// </summary>
        public void Initialize()
        {
            ILog log = _container.Resolve<ILog>();
            log.Info("ExportWordBibModule loaded");

            // Resolved from the shared Current container rather than the injected one. IDatabase
            // must be registered there before this module initializes.
            _database = Current.Container.Resolve<IDatabase>();

            this.RegisterTypesAndServices();
            this.RegisterViewsWithRegions();
            this.RegisterExportMenu();
        }

        /// <summary>
        /// Executes the bibliography export to the provided path.
        /// </summary>
        /// <param name="exportPath"></param>
        private void Export(string exportPath) {
            // Mirrors the export in the ExportWordBib view. A change to the output here has to be
            // repeated there, or the two paths will produce different files.
            Sources sources = new Sources();

            // Every item and its authors are read into memory before anything is written. This
            // keeps the unit of work closed during file output.
            using (var unitOfWork = _database.CreateUnitOfWork()) {
                var catalogItemRepository = new CatalogItemRepository(unitOfWork);
                var items = catalogItemRepository.All;
                foreach (CatalogItem catalogItem in items) {
                    Source source = new Source { BookTitle = catalogItem.Title };
                    foreach (DataStore.Domain.Author author in catalogItem.Authors) {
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
            // false overwrites an existing file at the chosen path. The contents are written as
            // UTF-8. An unwritable path is reported, not thrown.
            try {
                using (var sw = new StreamWriter(exportPath, false, System.Text.Encoding.UTF8)) {
                    sw.Write(renderedXml);
                }
            }
            catch (System.Exception ex) when (ex is IOException || ex is System.ArgumentException || ex is System.UnauthorizedAccessException) {
                System.Windows.MessageBox.Show("The bibliography could not be written: " + ex.Message, "Export to Word Bibliography");
            }
        }
    }
}
