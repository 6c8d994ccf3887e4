/*
 * Edits a native info record through the pointer that SetInfo stores. SetDialogFromInfo copies the
 * owner, text, conditions and name into the controls. The change handlers write edits straight
 * back into the record. An owner change is also handed to the main form's info list to save, while
 * a text change is only written. Adding or removing a condition rebuilds the dialog from the
 * record.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genome
{
	/// <summary>
	/// The info editor: shows the info selected in the info list and edits its owner, text and
	/// conditions; a read-only info is shown but not edited.
	/// </summary>
	public class aCFormInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel m_panel;
		private System.Windows.Forms.Label m_labelOwner;
		private System.Windows.Forms.TextBox m_owner;
		private System.Windows.Forms.Label m_labelText;
		private System.Windows.Forms.TextBox m_text;
		private System.Windows.Forms.Label m_labelConditions;
		private System.Windows.Forms.ListBox m_conditions;
		private System.Windows.Forms.Button m_addCondPlayerKnows;
		private System.Windows.Forms.Button m_removeCondition;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null until SetInfo is called; every handler checks it first.
		/// </summary>
		unsafe protected gCInfo_PS* m_pInfo;

		public aCFormInfo()
		{
			InitializeComponent();
			// The pointer is still null here, so this clears the fields and disables the panel.
			this.SetDialogFromInfo();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_panel = new System.Windows.Forms.Panel();
			this.m_labelOwner = new System.Windows.Forms.Label();
			this.m_owner = new System.Windows.Forms.TextBox();
			this.m_labelText = new System.Windows.Forms.Label();
			this.m_text = new System.Windows.Forms.TextBox();
			this.m_labelConditions = new System.Windows.Forms.Label();
			this.m_conditions = new System.Windows.Forms.ListBox();
			this.m_addCondPlayerKnows = new System.Windows.Forms.Button();
			this.m_removeCondition = new System.Windows.Forms.Button();
			this.m_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panel
			// 
			this.m_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.m_labelOwner,
																				  this.m_owner,
																				  this.m_labelText,
																				  this.m_text,
																				  this.m_labelConditions,
																				  this.m_conditions,
																				  this.m_addCondPlayerKnows,
																				  this.m_removeCondition});
			this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel.Name = "m_panel";
			this.m_panel.TabIndex = 0;
			// 
			// m_labelOwner
			// 
			this.m_labelOwner.Location = new System.Drawing.Point(8, 8);
			this.m_labelOwner.Name = "m_labelOwner";
			this.m_labelOwner.Size = new System.Drawing.Size(72, 20);
			this.m_labelOwner.Text = "Owner:";
			// 
			// m_owner
			// 
			this.m_owner.Location = new System.Drawing.Point(80, 8);
			this.m_owner.Name = "m_owner";
			this.m_owner.Size = new System.Drawing.Size(232, 20);
			this.m_owner.TabIndex = 0;
			this.m_owner.TextChanged += new System.EventHandler(this.OnOwnerTextChanged);
			// 
			// m_labelText
			// 
			this.m_labelText.Location = new System.Drawing.Point(8, 36);
			this.m_labelText.Name = "m_labelText";
			this.m_labelText.Size = new System.Drawing.Size(72, 20);
			this.m_labelText.Text = "Text:";
			// 
			// m_text
			// 
			this.m_text.Location = new System.Drawing.Point(80, 36);
			this.m_text.Multiline = true;
			this.m_text.Name = "m_text";
			this.m_text.Size = new System.Drawing.Size(232, 64);
			this.m_text.TabIndex = 1;
			this.m_text.TextChanged += new System.EventHandler(this.OnTextTextChanged);
			// 
			// m_labelConditions
			// 
			this.m_labelConditions.Location = new System.Drawing.Point(8, 108);
			this.m_labelConditions.Name = "m_labelConditions";
			this.m_labelConditions.Size = new System.Drawing.Size(72, 20);
			this.m_labelConditions.Text = "Conditions:";
			// 
			// m_conditions
			// 
			this.m_conditions.Location = new System.Drawing.Point(80, 108);
			this.m_conditions.Name = "m_conditions";
			this.m_conditions.Size = new System.Drawing.Size(232, 95);
			this.m_conditions.TabIndex = 2;
			// 
			// m_addCondPlayerKnows
			// 
			this.m_addCondPlayerKnows.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_addCondPlayerKnows.Location = new System.Drawing.Point(80, 208);
			this.m_addCondPlayerKnows.Name = "m_addCondPlayerKnows";
			this.m_addCondPlayerKnows.Size = new System.Drawing.Size(144, 24);
			this.m_addCondPlayerKnows.TabIndex = 3;
			this.m_addCondPlayerKnows.Text = "Add PlayerKnows...";
			this.m_addCondPlayerKnows.Click += new System.EventHandler(this.OnAddCondPlayerKnows);
			// 
			// m_removeCondition
			// 
			this.m_removeCondition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_removeCondition.Location = new System.Drawing.Point(232, 208);
			this.m_removeCondition.Name = "m_removeCondition";
			this.m_removeCondition.Size = new System.Drawing.Size(80, 24);
			this.m_removeCondition.TabIndex = 4;
			this.m_removeCondition.Text = "Remove";
			this.m_removeCondition.Click += new System.EventHandler(this.OnRemoveCondition);
			// 
			// aCFormInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.Controls.Add(this.m_panel);
			this.Name = "aCFormInfo";
			this.Text = "Info Editor";
			this.m_panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		unsafe public void SetInfo(gCInfo_PS* a_pInfo)
		{
			m_pInfo = a_pInfo;
			this.SetDialogFromInfo();
		}

		unsafe public void SetDialogFromInfo()
		{
			m_conditions.Items.Clear();
			if (null == m_pInfo)
			{
				m_owner.Text = "";
				m_text.Text = "";
				this.Text = "Info Editor";
				m_panel.Enabled = false;
				return;
			}
			// Setting Text raises TextChanged when the text differs, so loading writes the owner
			// back and calls SaveInfo, and writes the text back too. With a null info the handlers
			// skip this.
			m_owner.Text = new string(Module1.GetText(&m_pInfo->mOwner));
			m_text.Text = new string(Module1.GetText(&m_pInfo->m_strText));
			for (int i = 0; i < m_pInfo->m_iConditionCount; ++i)
			{
				bCString* pCondition = gCInfoManager.GetConditionAt(m_pInfo, i);
				// A condition is two consecutive bCStrings shown as "first second", for example
				// "PlayerKnows" followed by the chosen game event.
				m_conditions.Items.Add(new string(Module1.GetText(pCondition)) + " " + new string(Module1.GetText(pCondition + 1)));
			}
			this.Text = "Info Editor - " + new string(Module1.GetText(&m_pInfo->m_strName));
			// A nonzero read-only flag disables every editing control at once.
			m_panel.Enabled = m_pInfo->m_bReadOnly == 0;
		}

		unsafe private void OnOwnerTextChanged(object sender, System.EventArgs e)
		{
			if (null != m_pInfo)
			{
				Module1.SetText(&m_pInfo->mOwner, m_owner.Text);
				aCApplication.MainForm.FormInfoList.SaveInfo(m_pInfo);
			}
		}

		unsafe private void OnTextTextChanged(object sender, System.EventArgs e)
		{
			if (null != m_pInfo)
			{
				Module1.SetText(&m_pInfo->m_strText, m_text.Text);
			}
		}

		/// <summary>
		/// Asks for a game event and adds the condition "PlayerKnows" with it to the info.
		/// </summary>
		unsafe private void OnAddCondPlayerKnows(object sender, System.EventArgs e)
		{
			aCFormDialogInfoAddCondPlayerKnows pDialog = new aCFormDialogInfoAddCondPlayerKnows();
			// A condition is added only when an info is set, the dialog returns OK and the chosen
			// event is not empty.
			if (null != m_pInfo && pDialog.ShowDialog(this) == DialogResult.OK && pDialog.strResult.Length > 0)
			{
				gCInfoManager.AddCondition(m_pInfo, "PlayerKnows", pDialog.strResult);
				this.SetDialogFromInfo();
			}
		}

		unsafe private void OnRemoveCondition(object sender, System.EventArgs e)
		{
			// The list is filled in condition order, so the selected list index is also the
			// condition's index.
			if (null != m_pInfo && m_conditions.SelectedIndex >= 0)
			{
				gCInfoManager.RemoveConditionAt(m_pInfo, m_conditions.SelectedIndex);
				this.SetDialogFromInfo();
			}
		}
	}
}
