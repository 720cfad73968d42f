/*
 * Main window: it holds the session settings in Vars and runs a new ClassExport on each Export
 * click. After a run it shows the company name, the balances and entries grids, and the run's
 * status.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ECOConnect.Business;
using ECOConnectvars;

namespace ECOConnect
{
    /// <summary>
    /// ECOConnect's main window: the company name, the balances and entries of the last export,
    /// and the Export button.
    /// </summary>
    public class FormMain : Form
    {
        internal readonly Label labelCompany = new Label();
        internal readonly Label labelStatus = new Label();
        internal readonly DataGridView dataGridViewSaldo = new DataGridView();
        internal readonly DataGridView dataGridViewPosteringer = new DataGridView();
        private readonly Button buttonExport = new Button();

        public FormMain()
        {
            Vars = new ClassVars();
            InitializeComponent();
        }

        public ClassVars Vars { get; set; }

        /// <summary>
        /// Controls added last are docked first, so panelTop takes the top edge, labelStatus the
        /// bottom, and the split fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            Text = "ECOConnect - e-conomic connector";
            ClientSize = new Size(900, 600);
            buttonExport.Text = "Export";
            buttonExport.Dock = DockStyle.Right;
            buttonExport.Click += buttonExport_Click;
            labelCompany.Dock = DockStyle.Fill;
            labelCompany.TextAlign = ContentAlignment.MiddleLeft;
            labelCompany.UseMnemonic = false;
            labelCompany.Font = new Font(Font.FontFamily, 12, FontStyle.Bold);
            var panelTop = new Panel { Dock = DockStyle.Top, Height = 36, Padding = new Padding(4) };
            panelTop.Controls.Add(labelCompany);
            panelTop.Controls.Add(buttonExport);
            labelStatus.Dock = DockStyle.Bottom;
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            foreach (var grid in new[] { dataGridViewSaldo, dataGridViewPosteringer })
            {
                grid.Dock = DockStyle.Fill;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            split.Panel1.Controls.Add(dataGridViewSaldo);
            split.Panel2.Controls.Add(dataGridViewPosteringer);
            Controls.Add(split);
            Controls.Add(labelStatus);
            Controls.Add(panelTop);
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            Export();
        }

        /// <summary>
        /// Runs one export and shows its result: the company name and both grids, or the failed
        /// request.
        /// </summary>
        internal void Export()
        {
            var export = new ClassExport(this);
            // On failure the company name and grids keep the last successful run's values, and
            // only the status changes.
            if (export.Run())
            {
                labelCompany.Text = export.ExportData.StamData.Company.Name;
                // ToList is needed because DataSource needs a list, which the dictionary's value
                // collection is not.
                dataGridViewSaldo.DataSource = export.ExportData.Accounts.Values.ToList();
                dataGridViewPosteringer.DataSource = export.Posteringer;
            }
            labelStatus.Text = export.Status;
        }
    }
}
