// Stand-in for the CAD host's palette set (HostMgd.Windows): a plain WinForms window that holds the
// plug-in's palette and reports when it is shown or hidden.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HostMgd.Windows
{
    public enum StateEventIndex
    {
        Show,
        Hide
    }

    public class PaletteSetStateEventArgs : EventArgs
    {
        public PaletteSetStateEventArgs(StateEventIndex newState)
        {
            NewState = newState;
        }

        public StateEventIndex NewState { get; private set; }
    }

    public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

    public class PaletteSet
    {
        private readonly Form m_form;

        public PaletteSet(string name)
        {
            m_form = new Form { Text = name, Size = new Size(300, 450) };
            m_form.FormClosing += (s, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing)
                    return;
                e.Cancel = true;
                Visible = false;
            };
        }

        public event PaletteSetStateEventHandler StateChanged;

        public bool Visible
        {
            get { return m_form.Visible; }
            set
            {
                if (m_form.Visible == value)
                    return;
                m_form.Visible = value;
                StateChanged?.Invoke(this, new PaletteSetStateEventArgs(value ? StateEventIndex.Show : StateEventIndex.Hide));
            }
        }

        /// <summary>
        /// The name is ignored and the control fills the whole window, so there are no tabs; the
        /// library's PaletteSet makes a named palette for each control added.
        /// </summary>
        public void Add(string name, Control control)
        {
            control.Dock = DockStyle.Fill;
            m_form.Controls.Add(control);
        }

        public void Close()
        {
            Visible = false;
            m_form.Dispose();
        }
    }
}
