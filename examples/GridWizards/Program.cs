// Example for library Infragistics: the part a designer host plays for a grid. A form shows an UltraGrid bound to
// a table; its Grid menu holds the verbs of the grid's designer (UltraGridDesigner, named by the grid's Designer
// attribute), which open the setup wizard and the layout wizard on the grid, or reset its layout.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace GridWizards {
static class Program {
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new MainForm());
    }
}

class MainForm : Form {
    readonly UltraGrid _grid = new UltraGrid();
    readonly IDesigner _designer;

    public MainForm()
    {
        Text = "Grid wizards";
        ClientSize = new Size(560, 320);
        DataTable t = new DataTable("Points");
        t.Columns.Add("Code");
        t.Columns.Add("Name");
        t.Columns.Add("Latitude", typeof(double));
        t.Rows.Add("001", "Tokyo", 35.68);
        t.Rows.Add("002", "Osaka", 34.69);
        t.Rows.Add("003", null, 43.06);
        _grid.Dock = DockStyle.Fill;
        _grid.DataSource = t;
        // A named layout besides the display layout, for the layout wizard to copy from or to.
        _grid.Layouts.Add("Saved");
        Controls.Add(_grid);

        // As a designer host does: the grid gets a site, and its designer (the grid's Designer attribute names it).
        _grid.Site = new Site(_grid);
        _designer = TypeDescriptor.CreateDesigner(_grid, typeof(IDesigner));
        _designer.Initialize(_grid);
        ToolStripMenuItem gridMenu = new ToolStripMenuItem("&Grid");
        foreach (DesignerVerb verb in _designer.Verbs)
        {
            DesignerVerb v = verb;
            gridMenu.DropDownItems.Add(v.Text, null, (s, e) => v.Invoke());
        }
        MenuStrip menu = new MenuStrip();
        menu.Items.Add(gridMenu);
        Controls.Add(menu);
        MainMenuStrip = menu;
    }

    // A site that names the grid and offers no services, so the wizards open as plain dialogs.
    class Site : ISite {
        public Site(IComponent component)
        {
            Component = component;
        }

        public IComponent Component { get; }

        public IContainer Container
        {
            get { return null; }
        }

        public bool DesignMode
        {
            get { return false; }
        }

        public string Name { get; set; } = "ultraGrid1";

        public object GetService(Type serviceType)
        {
            return null;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _designer.Dispose();
        base.Dispose(disposing);
    }
}
}
