using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Genome
{
	public partial class aCFormItem
	{
		/// <summary>
		/// The edits of the item's texts, in the order of gCItem_PS's bCStrings from m_strName on.
		/// </summary>
		private Control[] TextControls
		{
			get
			{
				return new Control[] { m_name, m_focusName, m_description, m_textInventoryVisual, m_visualMesh, m_onUseScript,
					m_worldItem, m_inventoryItem, m_skill, m_spell, m_armorSet, m_reqAttrib1, m_reqAttrib2, m_reqAttrib3, m_reqAttrib4, m_reqSkill1, m_reqSkill2,
					m_modAttrib1, m_modAttrib2, m_modAttrib3, m_modAttrib4, m_modAttrib5, m_modAttrib6, m_modSkill1, m_modSkill2,
					m_bookScreenVisual, m_bookFont, m_bookHeader, m_bookTextLeft, m_bookTextRight, m_letterScreenVisual, m_letterFont, m_letterHeader, m_letterText,
					m_mapScreenVisual, m_mapFont };
			}
		}

		/// <summary>
		/// The edits of the item's numbers, in the order of gCItem_PS's ints from m_enuCategory on:
		/// combo boxes hold the index, check boxes 0 or 1, text boxes the number.
		/// </summary>
		private Control[] NumberControls
		{
			get
			{
				return new Control[] { m_category, m_useType, m_damageType, m_goldValue, m_damageAmount,
					m_reqAttribOp1, m_reqAttribOp2, m_reqAttribOp3, m_reqAttribOp4, m_reqAttribValue1, m_reqAttribValue2, m_reqAttribValue3, m_reqAttribValue4,
					m_modAttribOp1, m_modAttribOp2, m_modAttribOp3, m_modAttribOp4, m_modAttribOp5, m_modAttribOp6,
					m_modAttribValue1, m_modAttribValue2, m_modAttribValue3, m_modAttribValue4, m_modAttribValue5, m_modAttribValue6, m_missionItem, m_permanent };
			}
		}

		/// <summary>
		/// The map's level coordinates X, Y, Z of the first corner, then of the second.
		/// </summary>
		private Control[] CoordControls
		{
			get
			{
				return new Control[] { m_mapLevelCoordsX1, m_mapLevelCoordsY1, m_mapLevelCoordsZ1, m_mapLevelCoordsX2, m_mapLevelCoordsY2, m_mapLevelCoordsZ2 };
			}
		}

		/// <summary>
		/// The quality check boxes, one per bit of gCItem_PS.m_enuQuality.
		/// </summary>
		private CheckBox[] QualityControls
		{
			get
			{
				return new CheckBox[] { m_diseased, m_poisoned, m_frozen, m_sharp, m_blessed, m_forged, m_burning, m_worn };
			}
		}

		/// <summary>
		/// Shows the item property set of the entity and enables the form; an entity without one, or
		/// null, clears and disables it.
		/// </summary>
		public unsafe void SetItem(eCEntity* a_pEntity)
		{
			gCItem_PS* pItem = a_pEntity == null ? null : gCItem_PS.GetItem(a_pEntity);
			// The edits' handlers write nothing while the form is filled.
			m_pItem = null;
			m_pEntity = pItem == null ? null : a_pEntity;

			Control[] arrTexts = TextControls;
			for (int i = 0; i < arrTexts.Length; ++i)
				arrTexts[i].Text = pItem == null ? "" : new string(Module1.GetText(&pItem->m_strName + i));
			Control[] arrNumbers = NumberControls;
			for (int i = 0; i < arrNumbers.Length; ++i)
			{
				int iValue = pItem == null ? 0 : (&pItem->m_enuCategory)[i];
				if (arrNumbers[i] is ComboBox)
					((ComboBox)arrNumbers[i]).SelectedIndex = pItem == null ? -1 : iValue;
				else if (arrNumbers[i] is CheckBox)
					((CheckBox)arrNumbers[i]).Checked = iValue != 0;
				else
					arrNumbers[i].Text = pItem == null ? "" : iValue.ToString();
			}
			Control[] arrCoords = CoordControls;
			for (int i = 0; i < arrCoords.Length; ++i)
				arrCoords[i].Text = pItem == null ? "" : (&pItem->m_vecMapLevelCoords1.x)[i].ToString();
			CheckBox[] arrQualities = QualityControls;
			for (int i = 0; i < arrQualities.Length; ++i)
				arrQualities[i].Checked = pItem != null && (pItem->m_enuQuality & 1 << i) != 0;

			m_mapListTexts.Items.Clear();
			for (int i = 0; pItem != null && i < pItem->m_MapTexts.m_Size; ++i)
			{
				gCItem_PS.SMapText* pText = pItem->m_MapTexts.m_pData + i;
				m_mapListTexts.Items.Add(new ListViewItem(new string[] { new string(Module1.GetText(&pText->sText)),
					pText->iPosX.ToString(), pText->iPosY.ToString(), pText->iPosZ.ToString() }));
			}

			m_pItem = pItem;
			ItemToList(m_listScript);
			LoadInventoryVisual();
			this.Enabled = pItem != null;
		}

		/// <summary>
		/// Writes the value of one of the item's edits into the item property set.
		/// </summary>
		private unsafe void EditToItem(Control a_pControl)
		{
			if (m_pItem == null) return;

			int i;
			if ((i = Array.IndexOf(TextControls, a_pControl)) >= 0)
				Module1.SetText(&m_pItem->m_strName + i, a_pControl.Text);
			else if ((i = Array.IndexOf(NumberControls, a_pControl)) >= 0)
			{
				if (a_pControl is ComboBox)
					(&m_pItem->m_enuCategory)[i] = ((ComboBox)a_pControl).SelectedIndex;
				else if (a_pControl is CheckBox)
					(&m_pItem->m_enuCategory)[i] = ((CheckBox)a_pControl).Checked ? 1 : 0;
				else
					int.TryParse(a_pControl.Text, out (&m_pItem->m_enuCategory)[i]);
			}
			else if ((i = Array.IndexOf(CoordControls, a_pControl)) >= 0)
				float.TryParse(a_pControl.Text, out (&m_pItem->m_vecMapLevelCoords1.x)[i]);
			else if ((i = Array.IndexOf(QualityControls, a_pControl)) >= 0)
				m_pItem->m_enuQuality = ((CheckBox)a_pControl).Checked ? m_pItem->m_enuQuality | 1 << i : m_pItem->m_enuQuality & ~(1 << i);
		}

		/// <summary>
		/// Writes a list back into the item: the script list into its script lines, the map's text
		/// list into its map texts.
		/// </summary>
		private unsafe void ListToItem(ListView a_pList)
		{
			if (m_pItem == null) return;

			if (a_pList == m_listScript)
			{
				gCItem_PS.ResizeScript(m_pItem, a_pList.Items.Count);
				for (int i = 0; i < a_pList.Items.Count; ++i)
				{
					// Command, Entity 1, Entity 2, ID 1 and ID 2 are the line's five bCStrings in
					// column order.
					gCItem_PS.SScriptLine* pLine = m_pItem->m_Script.m_pData + i;
					for (int j = 0; j < 5; ++j)
						Module1.SetText(&pLine->sCommand + j, a_pList.Items[i].SubItems[j].Text);
				}
			}
			else if (a_pList == m_mapListTexts)
			{
				gCItem_PS.ResizeMapTexts(m_pItem, a_pList.Items.Count);
				for (int i = 0; i < a_pList.Items.Count; ++i)
				{
					gCItem_PS.SMapText* pText = m_pItem->m_MapTexts.m_pData + i;
					Module1.SetText(&pText->sText, a_pList.Items[i].Text);
					int.TryParse(a_pList.Items[i].SubItems[1].Text, out pText->iPosX);
					int.TryParse(a_pList.Items[i].SubItems[2].Text, out pText->iPosY);
					int.TryParse(a_pList.Items[i].SubItems[3].Text, out pText->iPosZ);
				}
			}
		}

		/// <summary>
		/// The inventory visual's file: a relative path is taken from the world file's folder.
		/// </summary>
		private unsafe string GetInventoryVisualPath()
		{
			gCWorld* pWorld = Externals.GetCurrentWorld();
			string strFolder = pWorld == null ? "" : Path.GetDirectoryName(Path.GetFullPath(new string(Module1.GetText(&pWorld->m_strFileName))));
			return Path.Combine(strFolder, m_textInventoryVisual.Text);
		}

		private void LoadInventoryVisual()
		{
			string strPath = GetInventoryVisualPath();
			m_picture.Image = m_textInventoryVisual.Text.Length > 0 && File.Exists(strPath) ? new Bitmap(strPath) : null;
		}

		private void OnEditTextChanged(object sender, System.EventArgs e)
		{
			EditToItem((Control)sender);
		}

		private void OnEditKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter commits the item like the Save button.
			if (e.KeyCode == Keys.Enter)
				OnButtonClicked(m_save, e);
		}

		private void OnComboBoxSelChanged(object sender, System.EventArgs e)
		{
			EditToItem((Control)sender);
		}

		private unsafe void OnButtonClicked(object sender, System.EventArgs e)
		{
			if (sender == m_save)
			{
				if (m_pItem != null)
					gCItem_PS.Save(m_pItem);
			}
			else if (sender == m_bookBrowseFont || sender == m_letterBrowseFont || sender == m_mapBrowseFont)
			{
				TextBox pFont = sender == m_bookBrowseFont ? m_bookFont : sender == m_letterBrowseFont ? m_letterFont : m_mapFont;
				FontDialog pDialog = new FontDialog();
				if (pDialog.ShowDialog(this) == DialogResult.OK)
				{
					pFont.Text = pDialog.Font.Name;
					EditToItem(pFont);
				}
			}
			else if (sender == m_mapTextAdd)
			{
				m_mapListTexts.Items.Add(new ListViewItem(new string[] { m_mapText.Text, m_mapPosX.Value.ToString(), m_mapPosY.Value.ToString(), m_mapPosZ.Value.ToString() }));
				ListToItem(m_mapListTexts);
			}
			else if (sender == m_mapTextRemove)
			{
				RemoveSelectedItems(m_mapListTexts);
				ListToItem(m_mapListTexts);
			}
			else
			{
				// the quality, mission and permanent check boxes
				EditToItem((Control)sender);
			}
		}

		/// <summary>
		/// Skills are picked from the engine's skill list; templates through the Select Template
		/// dialog.
		/// </summary>
		private void OnEditDoubleClick(object sender, System.EventArgs e)
		{
			TextBox pEdit = (TextBox)sender;
			if (pEdit == m_worldItem || pEdit == m_inventoryItem || pEdit == m_spell || pEdit == m_armorSet)
			{
				// Clear gives a template without entity, whose name is empty.
				aCFormDialogTemplateEntitySelector pDialog = new aCFormDialogTemplateEntitySelector();
				if (pDialog.ShowDialog(this) == DialogResult.OK && pDialog.GetSelectedObject() != null)
				{
					pEdit.Text = pDialog.GetSelectedObject().ToString();
					EditToItem(pEdit);
				}
				pDialog.Dispose();
			}
			else
			{
				ContextMenu pMenu = new ContextMenu();
				pMenu.MenuItems.Add("(none)", delegate { pEdit.Text = ""; EditToItem(pEdit); });
				foreach (string strSkill in gCItem_PS.Skills)
				{
					string strName = strSkill;
					pMenu.MenuItems.Add(strName, delegate { pEdit.Text = strName; EditToItem(pEdit); });
				}
				pMenu.Show(pEdit, new Point(0, pEdit.Height));
			}
		}

		private void OnSelectInventoryVisual(object sender, System.EventArgs e)
		{
			OpenFileDialog pDialog = new OpenFileDialog();
			pDialog.Filter = "Images (*.png;*.bmp;*.jpg;*.gif)|*.png;*.bmp;*.jpg;*.gif|All files (*.*)|*.*";
			if (pDialog.ShowDialog(this) == DialogResult.OK)
			{
				m_textInventoryVisual.Text = pDialog.FileName;
				EditToItem(m_textInventoryVisual);
				LoadInventoryVisual();
			}
		}

		/// <summary>
		/// The images of the folder that holds the item's inventory visual (the items' images) are
		/// packed into one image next to that folder.
		/// </summary>
		private void OnCreateCompiledImage(object sender, System.EventArgs e)
		{
			string strFolder = Path.GetDirectoryName(GetInventoryVisualPath());
			if (GUIImageCompiler.Compile(new string[] { strFolder }, new string[] { strFolder + ".png" }, null))
				MessageBox.Show(this, "Created " + strFolder + ".png", m_createCompiledImage.Text);
			else
				MessageBox.Show(this, "No images in " + strFolder, m_createCompiledImage.Text);
		}

		/// <summary>
		/// A clicked cell is edited in place; the entity columns let the edit box pick an entity.
		/// </summary>
		private void OnScriptSubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
		{
			m_scriptEditTextBoxAllowSelectEntity = e.SubItem == 1 || e.SubItem == 2;
			m_listScript.StartEditing(m_scriptEditTextBox, e.Item, e.SubItem);
		}

		private void OnScriptSubItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
		{
			m_scriptEditTextBoxAllowSelectEntity = false;
			ListToItem(m_listScript);
		}

		/// <summary>
		/// In an entity column the edit box takes the name of an entity chosen through Select Entity.
		/// </summary>
		private unsafe void OnScriptEditTextBoxDoubleClick(object sender, System.EventArgs e)
		{
			if (!m_scriptEditTextBoxAllowSelectEntity) return;

			aCFormDialogEntitySelector pDialog = new aCFormDialogEntitySelector();
			pDialog.m_filterStaticEntities.Checked = true;
			pDialog.m_filterDynamicEntities.Checked = true;
			pDialog.UpdateListBox();
			if (pDialog.ShowDialog(this) == DialogResult.OK && pDialog.m_pCurrentEntity != null)
				m_scriptEditTextBox.Text = new string(Module1.GetText(&pDialog.m_pCurrentEntity->m_strName));
			pDialog.Destroy();
			pDialog.Dispose();
		}

		/// <summary>
		/// Adds an empty line and edits its command; the end of the edit writes the list back.
		/// </summary>
		private void OnMIScriptListAdd(object sender, System.EventArgs e)
		{
			ListViewItem pItem = m_listScript.Items.Add(new ListViewItem(new string[] { "", "", "", "", "" }));
			OnScriptSubItemClicked(m_listScript, new ListViewEx.SubItemEventArgs(pItem, 0));
		}
	}
}
