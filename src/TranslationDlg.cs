/*
 * Lists languages by their culture's display name and, on OK, stores the chosen LCID in
 * selectedTranslation, which otherwise stays -1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace jaldatec
{
    public partial class TranslationDlg : Form
    {
        public int selectedTranslation = -1;
        /// <summary>
        /// Kept in step with the list box, so one index gives both an item's name and its LCID.
        /// </summary>
        private List<int> translations = new List<int>();

        public TranslationDlg()
        {
            InitializeComponent();
        }

        // Adds a language, shown by its culture's name.
        public void AddItem(int lcid)
        {
            translations.Add(lcid);
            listBoxTranslations.Items.Add(new CultureInfo(lcid).DisplayName);
            // Selects the first language added; later additions keep the current selection.
            if (listBoxTranslations.SelectedIndex < 0) listBoxTranslations.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            selectedTranslation = translations[listBoxTranslations.SelectedIndex];
        }
    }
}
