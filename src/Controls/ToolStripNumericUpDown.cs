/*
 * Hosts a WinForms NumericUpDown on a ToolStrip, passing its Value, Minimum and Maximum straight
 * through, and re-raises its value changes as this host's own ValueChanged event. A right-click
 * context menu lists preset numbers supplied through SetPresets. Picking one writes that number
 * into the inner control, which then fires ValueChanged like any other edit.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CustomBrushesMini.Controls
{
    public class ToolStripNumericUpDown : ToolStripControlHost
    {
        public ToolStripNumericUpDown()
            : base(new NumericUpDown())
        {
            // Subscribed once here, so typed, spun and preset-driven changes all reach
            // ValueChanged subscribers.
            NumericUpDownControl.ValueChanged += new EventHandler(NumericUpDownControl_ValueChanged);

            PresetMenu = new ContextMenu();
            NumericUpDownControl.ContextMenu = PresetMenu;
        }

        private ContextMenu PresetMenu;

        public void SetPresets(decimal[] presetValues)
        {
            // Clearing first makes each call replace the previous presets rather than append to
            // them.
            PresetMenu.MenuItems.Clear();

            for (int i = 0; i < presetValues.Length; i++)
            {
                MenuItem presetItem = new MenuItem();
                presetItem.Text = presetValues[i].ToString();
                // The boxed decimal in Tag is what the click handler casts back and assigns.
                presetItem.Tag = presetValues[i];

                presetItem.Click += new EventHandler(contextMenuItem_Click);

                PresetMenu.MenuItems.Add(presetItem);
            }
        }

        private void contextMenuItem_Click(object sender, EventArgs e)
        {
            MenuItem clickedItem = (MenuItem)sender;
            
            try
            {
                // A failed cast, or a preset outside Minimum..Maximum that the NumericUpDown
                // rejects, ends up as the generic exception below.
                decimal tagValue = (decimal)clickedItem.Tag;
                NumericUpDownControl.Value = tagValue;
            }
            catch
            {
                throw new Exception("Problem reading preset menu tag.");
            }                
        }


        /// <summary>
        /// Backing delegate for the custom event; it stays null until someone subscribes.
        /// </summary>
        EventHandler valueChanged;
        
        public event EventHandler ValueChanged
        {
            add { valueChanged += value; }
            remove { valueChanged -= value; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose (disposing);
            
        }

        public NumericUpDown NumericUpDownControl
        {
            get
            {
                // Control is the NumericUpDown handed to the base constructor.
                return Control as NumericUpDown;
            }
        }

        public decimal Value
        {
            get
            {
                return NumericUpDownControl.Value;
            }
            set
            {
                NumericUpDownControl.Value = value;
            }
        }

        public decimal Maximum
        {
            get
            {
                return NumericUpDownControl.Maximum;
            }
            set
            {
                NumericUpDownControl.Maximum = value;
            }
        }

        public decimal Minimum
        {
            get
            {
                return NumericUpDownControl.Minimum;
            }
            set
            {
                NumericUpDownControl.Minimum = value;
            }
        }


        private void NumericUpDownControl_ValueChanged(object sender, EventArgs e)
        {
            // The null check covers having no subscribers, and the sender is the host rather than
            // the inner control.
            if (valueChanged != null) valueChanged(this, new EventArgs());
        }
    }
}
