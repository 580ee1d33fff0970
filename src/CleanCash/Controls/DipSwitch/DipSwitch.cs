/*
 * Shows a two-position switch as a picture, with its numeric identity drawn centered above it. A
 * click on the picture or on the control flips the position between Up and Down, swaps the image,
 * repaints, and then raises DipSwitchChanged with the new position, unless PreventClick is set.
 * Setting Value from code only swaps the image and raises no event. The image also follows
 * Enabled, switching to disabled variants, and the text size used for centering is cached and
 * remeasured whenever Identity changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CleanCash.Controls.DipSwitch
{
    public class DipSwitch : UserControl
    {
        #region Constants and Fields
        private int _id = 88;
        private eDipSwitchPosition _value = eDipSwitchPosition.Up;
        private bool _preventClick = false;
        private bool _doNothing = false;
        /// <summary>
        /// Cached size of the identity text in _font, read by OnPaint for centering and refreshed
        /// only by MesureString.
        /// </summary>
        private SizeF _idSize;
        private Font _font = new Font("Arial", 8);
        private SolidBrush _brush = new SolidBrush(Color.Black);
        private IContainer components = null;
        private PictureBox DipSwitchPicture;
        #endregion


        public int Identity
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                MesureString();
            }
        }
        public eDipSwitchPosition Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                UpdatePicture();
            }
        }
        public bool PreventClick
        {
            get
            {
                return _preventClick;
            }
            set
            {
                _preventClick = value;
            }
        }

        public bool DoNothing
        {
            get
            {
                return _doNothing;
            }
            set
            {
                _doNothing = value;
            }
        }


        public DipSwitch()
        {
            InitializeComponent();
            // The PictureBox covers part of the control and takes clicks there itself, so both it
            // and the control route clicks to the same toggle handler.
            DipSwitchPicture.MouseClick += new MouseEventHandler(DipSwitch_MouseClick);
            MesureString();
        }

        private void MesureString()
        {
            // Reading Handle creates the window handle if it does not exist yet, which lets this
            // run from the constructor.
            using (Graphics _localGraph = Graphics.FromHwnd(Handle))
            {
                _idSize = _localGraph.MeasureString(_id.ToString(), _font);
            }
        }

        private void UpdatePicture()
        {
            // Any position other than Down or Up leaves the current image unchanged.
            switch (_value)
            {
                case eDipSwitchPosition.Down:
                    DipSwitchPicture.Image = Enabled ? Properties.Resources.Dip_Down : Properties.Resources.Dip_Down_Disabled;
                    break;
                case eDipSwitchPosition.Up:
                    DipSwitchPicture.Image = Enabled ? Properties.Resources.Dip_Up : Properties.Resources.Dip_Up_Disabled;
                    break;
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
           // Width / 2 is integer division: with Width 15 and a text width of 12, x is 7 - 6 = 1;
           // the text uses the strip above the picture, which starts at y 14.
           e.Graphics.DrawString(_id.ToString(), _font, _brush, new PointF(Width / 2 - _idSize.Width / 2, 0));
           base.OnPaint(e);
        }

        #region Events
        public event OnDipSwitchChangedHandler DipSwitchChanged;

        private void RaiseDipSwitchChanged()
        {
            if (DipSwitchChanged != null)
                DipSwitchChanged(_value);
        }


        #endregion

        private void DipSwitch_MouseClick(object sender, MouseEventArgs e)
        {
            // This blocks only user toggling; Value can still be set from code.
            if (_preventClick) return;
            _value = _value == eDipSwitchPosition.Up ? eDipSwitchPosition.Down : eDipSwitchPosition.Up;
            UpdatePicture();
            Refresh();
            // The event fires after the repaint and carries the already toggled _value.
            RaiseDipSwitchChanged();
        }

        private void DipSwitch_EnabledChanged(object sender, EventArgs e)
        {
            UpdatePicture();
            Refresh();
        }

        private void DipSwitch_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The font and brush are created by this control, so it disposes of them here.
                _font.Dispose();
                _brush.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DipSwitchPicture = new PictureBox();
            ((ISupportInitialize)(this.DipSwitchPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // DipSwitchPicture
            // 
            this.DipSwitchPicture.Image = Properties.Resources.Dip_Up;
            this.DipSwitchPicture.Location = new Point(0, 14);
            this.DipSwitchPicture.Name = "DipSwitchPicture";
            this.DipSwitchPicture.Size = new Size(14, 21);
            this.DipSwitchPicture.TabIndex = 0;
            this.DipSwitchPicture.TabStop = false;
            // 
            // DipSwitch
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.DipSwitchPicture);
            this.MaximumSize = new Size(15, 34);
            this.MinimumSize = new Size(15, 34);
            this.Name = "DipSwitch";
            this.Size = new Size(15, 34);
            this.EnabledChanged += new EventHandler(this.DipSwitch_EnabledChanged);
            this.Click += new EventHandler(this.DipSwitch_Click);
            this.MouseClick += new MouseEventHandler(this.DipSwitch_MouseClick);
            ((ISupportInitialize)(this.DipSwitchPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
