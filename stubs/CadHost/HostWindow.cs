// Stand-in for the CAD host program's main window: a view area, the message list and the key-in box.
// Forms can be docked on a side of it (HostWindow.Dock).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CadHost
{
    public class HostWindow : Form
    {
        static HostWindow s_main;

        readonly Panel m_view;
        readonly ListBox m_messages;
        readonly TextBox m_keyinBox;

        /// <summary>The main window, once created.</summary>
        public static HostWindow Main { get { return s_main; } }

        public HostWindow()
        {
            s_main = this;
            Text = "CAD host";
            ClientSize = new Size(1000, 700);

            m_view = new Panel();
            m_view.Dock = DockStyle.Fill;
            m_view.BackColor = Color.Black;

            m_messages = new ListBox();
            m_messages.Dock = DockStyle.Bottom;
            m_messages.Height = 90;
            m_messages.IntegralHeight = false;

            m_keyinBox = new TextBox();
            m_keyinBox.Dock = DockStyle.Bottom;
            m_keyinBox.KeyDown += KeyinBox_KeyDown;

            Controls.Add(m_view);
            Controls.Add(m_messages);
            Controls.Add(m_keyinBox);

            foreach (string message in Host.Messages)
                m_messages.Items.Add(message);
            Module1.MessageWritten += ShowMessage;
            Host.Exiting += (s, e) => Close();
        }

        void ShowMessage(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowMessage), message);
                return;
            }
            m_messages.Items.Add(message);
            m_messages.TopIndex = Math.Max(0, m_messages.Items.Count - 1);
        }

        void KeyinBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Enter != e.KeyCode)
                return;
            e.SuppressKeyPress = true;
            string keyin = m_keyinBox.Text;
            m_keyinBox.Clear();
            Host.Keyin(keyin);
        }

        /// <summary>Docks a form on a side of the main window (Left, Right, Top or Bottom); Fill or None shows it on its own.</summary>
        public static void Dock(Form form, DockStyle side)
        {
            HostWindow main = s_main;
            if (null == main || DockStyle.Fill == side || DockStyle.None == side)
            {
                form.Show();
                return;
            }
            if (main.InvokeRequired)
            {
                main.Invoke(new Action<Form, DockStyle>(Dock), form, side);
                return;
            }
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            form.Dock = side;
            if (DockStyle.Left == side || DockStyle.Right == side)
                form.Width = Math.Max(form.Width, 320);
            main.Controls.Add(form);
            main.m_view.BringToFront();
            form.Show();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Module1.MessageWritten -= ShowMessage;
            if (s_main == this)
                s_main = null;
            base.OnFormClosed(e);
        }
    }
}
