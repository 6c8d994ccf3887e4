/*
 * A Windows Forms panel that shows and edits the "gCNPC_PS" property set of the native entity
 * selected in the editor. It follows the main form's select, deselect, delete and sector events to
 * load or clear the character through SetNPC, which fills every field from the property set. Most
 * edits are written back at once through SetNPCFromDialog rather than on a separate save. The Pick
 * buttons store a mode in an unmanaged int and switch the render window to pick-only, and
 * OnPickingCompleted uses that mode to choose which field gets the picked entity's name. Daily
 * routines are kept as four-string arrays in m_arrRoutines, in step with the items of
 * m_listRoutines. The constructor runs Create, and Destroy must be called later to detach the
 * handlers and free the pick-mode memory.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ListViewEx;
using Microsoft.VisualC;
using GenomeControls;

namespace Genome
{
	public unsafe partial class aCFormNPC : System.Windows.Forms.Form
	{
		/// <summary>
		/// Because Create subscribes this panel to the main form's events, each constructed panel
		/// needs a matching Destroy call.
		/// </summary>
		public aCFormNPC()
		{
			// Nulls every pointer field before the designer code runs, so a handler fired during
			// InitializeComponent sees null rather than stale memory.
			_Invalidate();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Create runs after InitializeComponent because it touches button1 and hooks events to
			// handlers that use the controls.
			Create();
		}

		/// <summary>
		/// The return value is marshalled as a single byte.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Create()
		{
			// The pick mode lives in unmanaged memory so native code can hold a stable address to
			// it; it must be allocated before any handler writes through it, and freed exactly
			// once in Destroy.
			m_pEnuPickMode = (int*)Marshal.AllocHGlobal(sizeof(int));
			*m_pEnuPickMode = ePK_NONE;
			button1.Visible = false;
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).SelectEntityEvent += new SelectEntityEventHandler(OnSelectEntity);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).UnselectEntityEvent += new UnselectEntityEventHandler(OnDeselectEntity);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).DeleteEntityEvent += new DeleteEntityEventHandler(OnDeleteEntity);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).ActiveSectorChangedEvent += new ActiveSectorChangedEventHandler(OnActiveSectorChanged);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).PickingCompletedEvent += new PickingCompletedEventHandler(OnPickingCompleted);
			// Create has no failure path and always reports success.
			return true;
		}

		/// <summary>
		/// Must mirror Create: each handler removed here was added there, or the main form keeps
		/// this panel reachable and keeps calling into it after the pick-mode memory is freed.
		/// </summary>
		public void Destroy()
		{
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).SelectEntityEvent -= new SelectEntityEventHandler(OnSelectEntity);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).UnselectEntityEvent -= new UnselectEntityEventHandler(OnDeselectEntity);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).DeleteEntityEvent -= new DeleteEntityEventHandler(OnDeleteEntity);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).ActiveSectorChangedEvent -= new ActiveSectorChangedEventHandler(OnActiveSectorChanged);
			((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).PickingCompletedEvent -= new PickingCompletedEventHandler(OnPickingCompleted);
			
			// _Invalidate clears the freed pointer below; nothing may write the pick mode once
			// Destroy has run, so the event handlers are detached first.
			Marshal.FreeHGlobal((IntPtr)m_pEnuPickMode);
			this.Close();

			// Done last so that m_pNPC and the docking content are also dropped once the panel is
			// closed.
			this._Invalidate();
		}
			
		/// <summary>
		/// Clears pointers only and frees nothing; calling it while m_pEnuPickMode is allocated
		/// loses that block.
		/// </summary>
		public void _Invalidate()
		{
			m_pDockingContent = null;
			m_pNPC = null;
			m_pEnuPickMode = null;
		}
		
		
		#region Windows Form Designer generated code


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_pickSleepPoint = new System.Windows.Forms.Button();
			this.m_textSleepPoint = new System.Windows.Forms.TextBox();
			this.m_buttonPickWorkPoint = new System.Windows.Forms.Button();
			this.m_textWorkPoint = new System.Windows.Forms.TextBox();
			this.m_buttonPickRelaxPoint = new System.Windows.Forms.Button();
			this.m_textRelaxPoint = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_newInfo = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_entityName = new System.Windows.Forms.TextBox();
			this.m_focusName = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.m_voiceName = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.m_roleDescription = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.m_level = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.m_politicalAlignment = new System.Windows.Forms.ComboBox();
			this.m_gender = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.m_race = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.m_class = new System.Windows.Forms.ComboBox();
			this.label29 = new System.Windows.Forms.Label();
			this.m_routine = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.m_tradeCategory = new System.Windows.Forms.ComboBox();
			this.m_partyArea = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.m_replace = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label27 = new System.Windows.Forms.Label();
			this.m_levelMax = new System.Windows.Forms.TextBox();
			this.m_enclave = new System.Windows.Forms.TextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.m_type = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.m_listAttribs = new ListViewEx.ListViewEx();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.m_listTraits = new ListViewEx.ListViewEx();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.Routines = new System.Windows.Forms.GroupBox();
			this.m_listRoutines = new System.Windows.Forms.ListBox();
			this.label16 = new System.Windows.Forms.Label();
			this.m_routineName = new System.Windows.Forms.TextBox();
			this.m_btRoutineAdd = new System.Windows.Forms.Button();
			this.m_btRoutineRemove = new System.Windows.Forms.Button();
			this.m_editText = new System.Windows.Forms.TextBox();
			this.m_textGuardPoint = new System.Windows.Forms.TextBox();
			this.m_pickGuardPoint = new System.Windows.Forms.Button();
			this.m_teachAttribAdd = new System.Windows.Forms.Button();
			this.m_teachPerkAdd = new System.Windows.Forms.Button();
			this.m_teachAttribRem = new System.Windows.Forms.Button();
			this.m_teachPerkRem = new System.Windows.Forms.Button();
			this.Routines.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pickSleepPoint
			// 
			this.m_pickSleepPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_pickSleepPoint.Location = new System.Drawing.Point(368, 16);
			this.m_pickSleepPoint.Name = "m_pickSleepPoint";
			this.m_pickSleepPoint.Size = new System.Drawing.Size(40, 24);
			this.m_pickSleepPoint.TabIndex = 0;
			this.m_pickSleepPoint.Text = "Pick";
			this.m_pickSleepPoint.Click += new System.EventHandler(this.OnPickSleepPoint);
			// 
			// m_textSleepPoint
			// 
			this.m_textSleepPoint.Location = new System.Drawing.Point(160, 16);
			this.m_textSleepPoint.Name = "m_textSleepPoint";
			this.m_textSleepPoint.ReadOnly = true;
			this.m_textSleepPoint.Size = new System.Drawing.Size(200, 20);
			this.m_textSleepPoint.TabIndex = 1;
			this.m_textSleepPoint.DoubleClick += new System.EventHandler(this.OnTextSleepPointDoubleClick);
			// 
			// m_buttonPickWorkPoint
			// 
			this.m_buttonPickWorkPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonPickWorkPoint.Location = new System.Drawing.Point(368, 40);
			this.m_buttonPickWorkPoint.Name = "m_buttonPickWorkPoint";
			this.m_buttonPickWorkPoint.Size = new System.Drawing.Size(40, 24);
			this.m_buttonPickWorkPoint.TabIndex = 0;
			this.m_buttonPickWorkPoint.Text = "Pick";
			this.m_buttonPickWorkPoint.Click += new System.EventHandler(this.OnPickWorkPoint);
			// 
			// m_textWorkPoint
			// 
			this.m_textWorkPoint.Location = new System.Drawing.Point(160, 40);
			this.m_textWorkPoint.Name = "m_textWorkPoint";
			this.m_textWorkPoint.ReadOnly = true;
			this.m_textWorkPoint.Size = new System.Drawing.Size(200, 20);
			this.m_textWorkPoint.TabIndex = 1;
			this.m_textWorkPoint.DoubleClick += new System.EventHandler(this.OnTextWorkPointDoubleClick);
			// 
			// m_buttonPickRelaxPoint
			// 
			this.m_buttonPickRelaxPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_buttonPickRelaxPoint.Location = new System.Drawing.Point(368, 64);
			this.m_buttonPickRelaxPoint.Name = "m_buttonPickRelaxPoint";
			this.m_buttonPickRelaxPoint.Size = new System.Drawing.Size(40, 24);
			this.m_buttonPickRelaxPoint.TabIndex = 0;
			this.m_buttonPickRelaxPoint.Text = "Pick";
			this.m_buttonPickRelaxPoint.Click += new System.EventHandler(this.OnPickRelaxPoint);
			// 
			// m_textRelaxPoint
			// 
			this.m_textRelaxPoint.Location = new System.Drawing.Point(160, 64);
			this.m_textRelaxPoint.Name = "m_textRelaxPoint";
			this.m_textRelaxPoint.ReadOnly = true;
			this.m_textRelaxPoint.Size = new System.Drawing.Size(200, 20);
			this.m_textRelaxPoint.TabIndex = 1;
			this.m_textRelaxPoint.DoubleClick += new System.EventHandler(this.OnTextRelaxPointDoubleClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(0, 32);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(549, 8);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// m_newInfo
			// 
			this.m_newInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_newInfo.Location = new System.Drawing.Point(256, 8);
			this.m_newInfo.Name = "m_newInfo";
			this.m_newInfo.Size = new System.Drawing.Size(104, 24);
			this.m_newInfo.TabIndex = 0;
			this.m_newInfo.Text = "New Info";
			this.m_newInfo.Click += new System.EventHandler(this.OnNewInfo);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(120, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Sleep";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(120, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Work";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(120, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Relax";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "Entity Name";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_entityName
			// 
			this.m_entityName.Location = new System.Drawing.Point(8, 64);
			this.m_entityName.Name = "m_entityName";
			this.m_entityName.Size = new System.Drawing.Size(128, 20);
			this.m_entityName.TabIndex = 4;
			// 
			// m_focusName
			// 
			this.m_focusName.Location = new System.Drawing.Point(8, 104);
			this.m_focusName.Name = "m_focusName";
			this.m_focusName.Size = new System.Drawing.Size(128, 20);
			this.m_focusName.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 16);
			this.label5.TabIndex = 3;
			this.label5.Text = "Focus Name";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_voiceName
			// 
			this.m_voiceName.Location = new System.Drawing.Point(8, 144);
			this.m_voiceName.Name = "m_voiceName";
			this.m_voiceName.Size = new System.Drawing.Size(128, 20);
			this.m_voiceName.TabIndex = 4;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 128);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(128, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "Voice Name";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(144, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(152, 16);
			this.label8.TabIndex = 3;
			this.label8.Text = "Role Description";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_roleDescription
			// 
			this.m_roleDescription.Location = new System.Drawing.Point(144, 64);
			this.m_roleDescription.Name = "m_roleDescription";
			this.m_roleDescription.Size = new System.Drawing.Size(104, 20);
			this.m_roleDescription.TabIndex = 4;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(256, 168);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 16);
			this.label9.TabIndex = 3;
			this.label9.Text = "Level";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_level
			// 
			this.m_level.Location = new System.Drawing.Point(256, 184);
			this.m_level.Name = "m_level";
			this.m_level.Size = new System.Drawing.Size(80, 20);
			this.m_level.TabIndex = 4;
			this.m_level.Text = "1";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(256, 288);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(168, 16);
			this.label10.TabIndex = 3;
			this.label10.Text = "Political Alignment";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_politicalAlignment
			// 
			this.m_politicalAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_politicalAlignment.Location = new System.Drawing.Point(256, 304);
			this.m_politicalAlignment.Name = "m_politicalAlignment";
			this.m_politicalAlignment.Size = new System.Drawing.Size(168, 21);
			this.m_politicalAlignment.TabIndex = 5;
			// 
			// m_gender
			// 
			this.m_gender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_gender.Location = new System.Drawing.Point(144, 104);
			this.m_gender.Name = "m_gender";
			this.m_gender.Size = new System.Drawing.Size(104, 21);
			this.m_gender.TabIndex = 5;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(144, 88);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 16);
			this.label11.TabIndex = 3;
			this.label11.Text = "Gender";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(256, 88);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(144, 16);
			this.label12.TabIndex = 3;
			this.label12.Text = "Species";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_race
			// 
			this.m_race.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_race.Location = new System.Drawing.Point(256, 104);
			this.m_race.Name = "m_race";
			this.m_race.Size = new System.Drawing.Size(168, 21);
			this.m_race.TabIndex = 5;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(256, 248);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(144, 16);
			this.label13.TabIndex = 3;
			this.label13.Text = "Class";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_class
			// 
			this.m_class.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_class.Location = new System.Drawing.Point(256, 264);
			this.m_class.Name = "m_class";
			this.m_class.Size = new System.Drawing.Size(168, 21);
			this.m_class.TabIndex = 5;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(8, 168);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(128, 16);
			this.label29.TabIndex = 3;
			this.label29.Text = "Routine";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_routine
			// 
			this.m_routine.Location = new System.Drawing.Point(8, 184);
			this.m_routine.Name = "m_routine";
			this.m_routine.Size = new System.Drawing.Size(128, 20);
			this.m_routine.TabIndex = 4;
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(144, 128);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(104, 16);
			this.label32.TabIndex = 3;
			this.label32.Text = "TradeCategory";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_tradeCategory
			// 
			this.m_tradeCategory.Location = new System.Drawing.Point(144, 144);
			this.m_tradeCategory.Name = "m_tradeCategory";
			this.m_tradeCategory.Size = new System.Drawing.Size(104, 21);
			this.m_tradeCategory.TabIndex = 5;
			// 
			// m_partyArea
			// 
			this.m_partyArea.Location = new System.Drawing.Point(256, 144);
			this.m_partyArea.Name = "m_partyArea";
			this.m_partyArea.Size = new System.Drawing.Size(168, 20);
			this.m_partyArea.TabIndex = 4;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(256, 128);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(168, 16);
			this.label33.TabIndex = 3;
			this.label33.Text = "Party Area";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_replace
			// 
			this.m_replace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_replace.Location = new System.Drawing.Point(8, 8);
			this.m_replace.Name = "m_replace";
			this.m_replace.Size = new System.Drawing.Size(104, 24);
			this.m_replace.TabIndex = 0;
			this.m_replace.Text = "Replace";
			this.m_replace.Click += new System.EventHandler(this.OnReplace);
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(120, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(128, 24);
			this.button1.TabIndex = 0;
			this.button1.Text = "Create new Template";
			this.button1.Click += new System.EventHandler(this.OnCreateNewTemplate);
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(344, 168);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(80, 16);
			this.label27.TabIndex = 3;
			this.label27.Text = "Max";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_levelMax
			// 
			this.m_levelMax.Location = new System.Drawing.Point(344, 184);
			this.m_levelMax.Name = "m_levelMax";
			this.m_levelMax.Size = new System.Drawing.Size(80, 20);
			this.m_levelMax.TabIndex = 4;
			this.m_levelMax.Text = "100";
			// 
			// m_enclave
			// 
			this.m_enclave.Location = new System.Drawing.Point(144, 184);
			this.m_enclave.Name = "m_enclave";
			this.m_enclave.Size = new System.Drawing.Size(104, 20);
			this.m_enclave.TabIndex = 4;
			this.m_enclave.DoubleClick += new System.EventHandler(this.OnEditDoubleClick);
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(144, 168);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(104, 16);
			this.label30.TabIndex = 3;
			this.label30.Text = "Enclave";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(256, 208);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(144, 16);
			this.label14.TabIndex = 3;
			this.label14.Text = "Type";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_type
			// 
			this.m_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_type.Location = new System.Drawing.Point(256, 224);
			this.m_type.Name = "m_type";
			this.m_type.Size = new System.Drawing.Size(168, 21);
			this.m_type.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 208);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(128, 16);
			this.label7.TabIndex = 3;
			this.label7.Text = "Teach Attributes";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(144, 208);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(104, 16);
			this.label15.TabIndex = 3;
			this.label15.Text = "Teach Perks";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_listAttribs
			// 
			this.m_listAttribs.AllowColumnReorder = true;
			this.m_listAttribs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader1});
			this.m_listAttribs.DoubleClickActivation = true;
			this.m_listAttribs.FullRowSelect = true;
			this.m_listAttribs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_listAttribs.Location = new System.Drawing.Point(8, 224);
			this.m_listAttribs.Name = "m_listAttribs";
			this.m_listAttribs.Size = new System.Drawing.Size(128, 104);
			this.m_listAttribs.TabIndex = 6;
			this.m_listAttribs.UseCompatibleStateImageBehavior = false;
			this.m_listAttribs.View = System.Windows.Forms.View.Details;
			this.m_listAttribs.SubItemClicked += new ListViewEx.SubItemEventHandler(this.OnListSubItemClicked);
			this.m_listAttribs.KeyDown += new KeyEventHandler(OnListKeyDown );
			this.m_listAttribs.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(this.OnListSubItemEndEditing);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Teach Attributes";
			this.columnHeader1.Width = 121;
			// 
			// m_listTraits
			// 
			this.m_listTraits.AllowColumnReorder = true;
			this.m_listTraits.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader2});
			this.m_listTraits.DoubleClickActivation = true;
			this.m_listTraits.FullRowSelect = true;
			this.m_listTraits.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_listTraits.Location = new System.Drawing.Point(144, 224);
			this.m_listTraits.Name = "m_listTraits";
			this.m_listTraits.Size = new System.Drawing.Size(104, 104);
			this.m_listTraits.TabIndex = 6;
			this.m_listTraits.UseCompatibleStateImageBehavior = false;
			this.m_listTraits.View = System.Windows.Forms.View.Details;
			this.m_listTraits.SubItemClicked += new ListViewEx.SubItemEventHandler(this.OnListSubItemClicked);
			this.m_listTraits.KeyDown += new KeyEventHandler(OnListKeyDown );
			this.m_listTraits.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(this.OnListSubItemEndEditing);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Teach Perks";
			this.columnHeader2.Width = 98;
			// 
			// Routines
			// 
			this.Routines.Controls.Add(this.m_listRoutines);
			this.Routines.Controls.Add(this.m_buttonPickWorkPoint);
			this.Routines.Controls.Add(this.m_textWorkPoint);
			this.Routines.Controls.Add(this.m_buttonPickRelaxPoint);
			this.Routines.Controls.Add(this.m_textRelaxPoint);
			this.Routines.Controls.Add(this.m_pickSleepPoint);
			this.Routines.Controls.Add(this.label1);
			this.Routines.Controls.Add(this.label2);
			this.Routines.Controls.Add(this.label3);
			this.Routines.Controls.Add(this.m_textSleepPoint);
			this.Routines.Controls.Add(this.label16);
			this.Routines.Controls.Add(this.m_routineName);
			this.Routines.Controls.Add(this.m_btRoutineAdd);
			this.Routines.Controls.Add(this.m_btRoutineRemove);
			this.Routines.Location = new System.Drawing.Point(8, 398);
			this.Routines.Name = "Routines";
			this.Routines.Size = new System.Drawing.Size(416, 176);
			this.Routines.TabIndex = 7;
			this.Routines.TabStop = false;
			this.Routines.Text = "Routines";
			// 
			// m_listRoutines
			// 
			this.m_listRoutines.Location = new System.Drawing.Point(8, 16);
			this.m_listRoutines.Name = "m_listRoutines";
			this.m_listRoutines.Size = new System.Drawing.Size(104, 121);
			this.m_listRoutines.TabIndex = 4;
			this.m_listRoutines.SelectedIndexChanged += new System.EventHandler(this.OnListRoutinesSelChanged);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(120, 88);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(40, 16);
			this.label16.TabIndex = 3;
			this.label16.Text = "Name";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_routineName
			// 
			this.m_routineName.Location = new System.Drawing.Point(160, 88);
			this.m_routineName.Name = "m_routineName";
			this.m_routineName.Size = new System.Drawing.Size(200, 20);
			this.m_routineName.TabIndex = 1;
			this.m_routineName.TextChanged += new System.EventHandler(this.OnRoutineNameTextChanged);
			// 
			// m_btRoutineAdd
			// 
			this.m_btRoutineAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btRoutineAdd.Location = new System.Drawing.Point(8, 144);
			this.m_btRoutineAdd.Name = "m_btRoutineAdd";
			this.m_btRoutineAdd.Size = new System.Drawing.Size(48, 24);
			this.m_btRoutineAdd.TabIndex = 0;
			this.m_btRoutineAdd.Text = "Add";
			this.m_btRoutineAdd.Click += new System.EventHandler(this.OnRoutineAdd);
			// 
			// m_btRoutineRemove
			// 
			this.m_btRoutineRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btRoutineRemove.Location = new System.Drawing.Point(64, 144);
			this.m_btRoutineRemove.Name = "m_btRoutineRemove";
			this.m_btRoutineRemove.Size = new System.Drawing.Size(48, 24);
			this.m_btRoutineRemove.TabIndex = 0;
			this.m_btRoutineRemove.Text = "Rem";
			this.m_btRoutineRemove.Click += new System.EventHandler(this.OnRoutineRemove);
			// 
			// m_editText
			// 
			this.m_editText.Location = new System.Drawing.Point(112, 280);
			this.m_editText.Name = "m_editText";
			this.m_editText.Size = new System.Drawing.Size(100, 20);
			this.m_editText.TabIndex = 8;
			this.m_editText.Text = "textBox1";
			this.m_editText.Visible = false;
			// 
			// m_textGuardPoint
			// 
			this.m_textGuardPoint.Location = new System.Drawing.Point(256, 64);
			this.m_textGuardPoint.Name = "m_textGuardPoint";
			this.m_textGuardPoint.ReadOnly = true;
			this.m_textGuardPoint.Size = new System.Drawing.Size(122, 20);
			this.m_textGuardPoint.TabIndex = 1;
			this.m_textGuardPoint.DoubleClick += new System.EventHandler(this.OnTextGuardPointDoubleClick);
			// 
			// m_pickGuardPoint
			// 
			this.m_pickGuardPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_pickGuardPoint.Location = new System.Drawing.Point(384, 62);
			this.m_pickGuardPoint.Name = "m_pickGuardPoint";
			this.m_pickGuardPoint.Size = new System.Drawing.Size(40, 24);
			this.m_pickGuardPoint.TabIndex = 0;
			this.m_pickGuardPoint.Text = "Pick";
			this.m_pickGuardPoint.Click += new System.EventHandler(this.OnPickGuardPoint);
			// 
			// m_teachAttribAdd
			// 
			this.m_teachAttribAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_teachAttribAdd.Location = new System.Drawing.Point(16, 344);
			this.m_teachAttribAdd.Name = "m_teachAttribAdd";
			this.m_teachAttribAdd.Size = new System.Drawing.Size(48, 24);
			this.m_teachAttribAdd.TabIndex = 9;
			this.m_teachAttribAdd.Text = "Add";
			this.m_teachAttribAdd.Click += new System.EventHandler(this.m_teachAttribAdd_Click);
			// 
			// m_teachPerkAdd
			// 
			this.m_teachPerkAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_teachPerkAdd.Location = new System.Drawing.Point(147, 344);
			this.m_teachPerkAdd.Name = "m_teachPerkAdd";
			this.m_teachPerkAdd.Size = new System.Drawing.Size(48, 24);
			this.m_teachPerkAdd.TabIndex = 10;
			this.m_teachPerkAdd.Text = "Add";
			this.m_teachPerkAdd.Click += new System.EventHandler(this.m_teachPerkAdd_Click);
			// 
			// m_teachAttribRem
			// 
			this.m_teachAttribRem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_teachAttribRem.Location = new System.Drawing.Point(72, 344);
			this.m_teachAttribRem.Name = "m_teachAttribRem";
			this.m_teachAttribRem.Size = new System.Drawing.Size(48, 24);
			this.m_teachAttribRem.TabIndex = 11;
			this.m_teachAttribRem.Text = "Rem";
			this.m_teachAttribRem.Click += new System.EventHandler(this.m_teachAttribRem_Click);
			// 
			// m_teachPerkRem
			// 
			this.m_teachPerkRem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_teachPerkRem.Location = new System.Drawing.Point(201, 344);
			this.m_teachPerkRem.Name = "m_teachPerkRem";
			this.m_teachPerkRem.Size = new System.Drawing.Size(48, 24);
			this.m_teachPerkRem.TabIndex = 12;
			this.m_teachPerkRem.Text = "Rem";
			this.m_teachPerkRem.Click += new System.EventHandler(this.m_teachPerkRem_Click);
			// 
			// aCFormNPC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(549, 598);
			this.Controls.Add(this.m_teachPerkRem);
			this.Controls.Add(this.m_teachAttribRem);
			this.Controls.Add(this.m_teachPerkAdd);
			this.Controls.Add(this.m_teachAttribAdd);
			this.Controls.Add(this.m_editText);
			this.Controls.Add(this.Routines);
			this.Controls.Add(this.m_listAttribs);
			this.Controls.Add(this.m_entityName);
			this.Controls.Add(this.m_focusName);
			this.Controls.Add(this.m_pickGuardPoint);
			this.Controls.Add(this.m_voiceName);
			this.Controls.Add(this.m_roleDescription);
			this.Controls.Add(this.m_level);
			this.Controls.Add(this.m_routine);
			this.Controls.Add(this.m_textGuardPoint);
			this.Controls.Add(this.m_partyArea);
			this.Controls.Add(this.m_levelMax);
			this.Controls.Add(this.m_enclave);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_newInfo);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.m_politicalAlignment);
			this.Controls.Add(this.m_gender);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.m_race);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.m_class);
			this.Controls.Add(this.label29);
			this.Controls.Add(this.label32);
			this.Controls.Add(this.m_tradeCategory);
			this.Controls.Add(this.label33);
			this.Controls.Add(this.m_replace);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label27);
			this.Controls.Add(this.label30);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.m_type);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.m_listTraits);
			this.Name = "aCFormNPC";
			this.Text = "NPC Editor";
			this.Routines.ResumeLayout(false);
			this.Routines.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		/// <summary>
		/// Managed components are disposed only on an explicit dispose; the base form is always
		/// given the call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Clears the panel only when the entity being deselected is the one this panel edits;
		/// other deselections leave it alone.
		/// </summary>
		protected void OnDeselectEntity(Object a_pSender, aCSelectEntityEventArgs a_pArgs)
		{
			if(a_pArgs.m_pSelectedEntity == m_pNPC)
			{
				unsafe 
				{
					SetNPC(null);
				}
			}
		}
		
		/// <summary>
		/// Resets the pick mode as well, so a pick that was started for the deleted entity is not
		/// completed against it.
		/// </summary>
		protected void OnDeleteEntity(Object a_pSender, aCDeleteEntityEventArgs a_pArgs)
		{
			if(a_pArgs.m_pDeletedEntity == m_pNPC)
			{
				SetNPC(null);
				*m_pEnuPickMode = ePK_NONE;
			}
		}
		
		/// <summary>
		/// Any change of active sector drops the edited character, since its entity pointer is not
		/// kept across sectors.
		/// </summary>
		protected void OnActiveSectorChanged(Object a_pSender, aCActiveSectorChangedEventArgs a_pArgs)
		{
			unsafe 
			{
				SetNPC(null);
			}
		}		
		
		
		public Crownwood.Magic.Docking.Content DockContent
		{
			get
			{
				return m_pDockingContent;
			}
			set
			{
				m_pDockingContent = value;
			}
		}
		
		/// <summary>
		/// Does nothing without a current character. Otherwise it sets the pick mode and turns on
		/// pick-only mode so the next click in the render window reports a point instead of
		/// changing the selection; OnPickingCompleted then reads the mode. The work, relax and
		/// guard handlers follow the same pattern with their own mode values.
		/// </summary>
		private void OnPickSleepPoint(object sender, System.EventArgs e)
		{
			unsafe 
			{
				if(m_pNPC != null)
				{
					*m_pEnuPickMode = ePK_EDIT_NPC_SLEEP;
					((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).FormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect = true;
				}
				
			}
		}
		private void OnPickWorkPoint(object sender, System.EventArgs e)
		{
			unsafe 
			{
				if(m_pNPC != null)
				{
					*m_pEnuPickMode = ePK_EDIT_NPC_WORK;
					((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).FormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect = true;
				}
				
			}
		}
		private void OnPickRelaxPoint(object sender, System.EventArgs e)
		{
			unsafe 
			{
				if(m_pNPC != null)
				{
					*m_pEnuPickMode = ePK_EDIT_NPC_RELAX;
					((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).FormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect = true;
				}
			}
		}
		private void OnPickGuardPoint(object sender, System.EventArgs e)
		{
			unsafe 
			{
				if(m_pNPC != null)
				{
					*m_pEnuPickMode = ePK_EDIT_NPC_GUARD;
					((aCFormMainApp)((GCHandle)(IntPtr)aCEditorMainApp.Instance()->m_hFormMainApp).Target).FormViewAdmin.CurrentRenderWindow.ViewMode.PickOnlyDontSelect = true;
				}
			}
		}
		/// <summary>
		/// The new info entry is owned by this character's template key, not by the entity itself,
		/// so it follows the template.
		/// </summary>
		private void OnNewInfo(object sender, System.EventArgs e)
		{
			unsafe 
			{
				if(m_pNPC != null)
				{
					if(aCEditorMainApp.Instance() != null)
					{
					}
					
					if(aCApplication.MainForm.FormInfoList.GetInfoManager() != null)
					{ 
						// AddInfo may return null; in that case no owner is set and the list is
						// not refreshed.
						gCInfo_PS* pInfo = aCApplication.MainForm.FormInfoList.AddInfo(false);
						if(pInfo != null)
						{
							pInfo->mOwner =  m_pNPC->m_hTemplateKey;
							aCApplication.MainForm.FormInfoList.RefreshList();
						}
					}
				}
			}

		}
		
		private void OnCreateNewTemplate(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Both teach lists share the same hidden text box as their in-place editor, so only one
		/// cell can be edited at a time.
		/// </summary>
		private void OnListSubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
		{
			ListViewEx.ListViewEx pListView = sender as ListViewEx.ListViewEx;
			
			// A sender that is not a ListViewEx, or a list other than the two teach lists, starts
			// no editing.
			if(pListView != null)
			{
				if(pListView==m_listAttribs)
				{
					pListView.StartEditing(this.m_editText, e.Item, e.SubItem); 
				}
					
				if(pListView==m_listTraits)
				{
					pListView.StartEditing(this.m_editText, e.Item, e.SubItem); 
				}
			}
		}

		/// <summary>
		/// Shows the NPC's property set in the fields; null empties and disables the panel.
		/// </summary>
		public void SetNPC(eCEntity* a_pEntity)
		{
			// This is set first because InitComboBox, GetNPCValue and FillList below all read
			// m_pNPC to decide between real values and empty ones.
			m_pNPC = a_pEntity;
			InitComboBox(m_gender, eCPropertySetValues.s_arrGenders, "Gender");
			InitComboBox(m_tradeCategory, eCPropertySetValues.s_arrTradeCategories, "TradeCategory");
			InitComboBox(m_race, eCPropertySetValues.s_arrSpecies, "Species");
			InitComboBox(m_type, eCPropertySetValues.s_arrTypes, "Type");
			InitComboBox(m_class, eCPropertySetValues.s_arrClasses, "Class");
			InitComboBox(m_politicalAlignment, eCPropertySetValues.s_arrPoliticalAlignments, "PoliticalAlignment");
			// The native name string is converted to a managed string through Module1.GetText.
			m_entityName.Text = (a_pEntity == null) ? "" : new string(Module1.GetText(&a_pEntity->m_strName));
			m_focusName.Text = GetNPCValue("FocusName");
			m_voiceName.Text = GetNPCValue("VoiceName");
			m_roleDescription.Text = GetNPCValue("RoleDescription");
			m_partyArea.Text = GetNPCValue("PartyArea");
			m_textGuardPoint.Text = GetNPCValue("GuardPoint");
			m_level.Text = GetNPCValue("Level");
			m_levelMax.Text = GetNPCValue("LevelMax");
			m_routine.Text = GetNPCValue("Routine");
			m_enclave.Text = GetNPCValue("Enclave");
			FillList(m_listAttribs, "TeachAttribute");
			FillList(m_listTraits, "TeachPerk");
			// The backing list and the ListBox are cleared and refilled together, so item i of
			// m_listRoutines always describes m_arrRoutines[i].
			m_arrRoutines.Clear();
			m_listRoutines.Items.Clear();
			if (m_pNPC != null)
			{
				foreach (string strRoutine in eCPropertySetValues.GetValues(GetNPCPropertySet(), "DailyRoutine"))
				{
					// Padding ensures at least four fields. "Day;Bed;Forge;Tavern" becomes
					// "Day;Bed;Forge;Tavern;;;", which splits into seven parts with the first four
					// intact. "Day" becomes "Day;;;", which splits into exactly ["Day","","",""].
					m_arrRoutines.Add((strRoutine + ";;;").Split(';'));
					m_listRoutines.Items.Add(m_arrRoutines[m_arrRoutines.Count - 1][0]);
				}
			}
			// After a reload no routine is selected, so the routine detail fields are emptied
			// rather than left showing the previous character's values.
			m_routineName.Text = m_textSleepPoint.Text = m_textWorkPoint.Text = m_textRelaxPoint.Text = "";
			// Only top-level controls are switched; the controls inside the Routines group box
			// follow the group box's state.
			foreach (Control pControl in Controls)
			{
				pControl.Enabled = m_pNPC != null;
			}
		}

		/// <summary>
		/// OnSelectEntity uses the same property set name to decide whether an entity counts as an
		/// NPC.
		/// </summary>
		private eCEntityPropertySet* GetNPCPropertySet()
		{
			return eCPropertySetValues.GetPropertySet(m_pNPC, "gCNPC_PS");
		}

		private string GetNPCValue(string a_strName)
		{
			// With no character, every field gets an empty string, which is how SetNPC(null)
			// blanks the panel.
			return (m_pNPC == null) ? "" : eCPropertySetValues.GetValue(GetNPCPropertySet(), a_strName);
		}

		private void InitComboBox(ComboBox a_pComboBox, string[] a_arrValues, string a_strName)
		{
			a_pComboBox.Items.Clear();
			a_pComboBox.Items.AddRange(a_arrValues);
			// A stored value that is not among the items gives IndexOf -1, which leaves the combo
			// box with nothing selected.
			a_pComboBox.SelectedIndex = a_pComboBox.Items.IndexOf(GetNPCValue(a_strName));
		}

		private void FillList(ListView a_pList, string a_strName)
		{
			a_pList.Items.Clear();
			// Without a character the list is only emptied.
			if (m_pNPC != null)
			{
				foreach (string strValue in eCPropertySetValues.GetValues(GetNPCPropertySet(), a_strName))
				{
					a_pList.Items.Add(strValue);
				}
			}
		}

		private static string[] GetListTexts(ListView a_pList)
		{
			// Values come back in list order; an empty list yields an empty array, which SetValues
			// then receives as the whole new value list.
			string[] arrTexts = new string[a_pList.Items.Count];
			for (int i = 0; i < arrTexts.Length; i++)
			{
				arrTexts[i] = a_pList.Items[i].Text;
			}
			return arrTexts;
		}

		/// <summary>
		/// Writes the fields, lists and routines back into the NPC's property set.
		/// </summary>
		private void SetNPCFromDialog()
		{
			if (m_pNPC == null)
			{
				// Returning early lets every edit handler call this without checking for a
				// character first.
				return;
			}
			eCEntityPropertySet* pNPC = GetNPCPropertySet();
			// The name goes to the entity itself; every other value below goes to its NPC property
			// set.
			Module1.SetText(&m_pNPC->m_strName, m_entityName.Text);
			eCPropertySetValues.SetValue(pNPC, "FocusName", m_focusName.Text);
			eCPropertySetValues.SetValue(pNPC, "VoiceName", m_voiceName.Text);
			eCPropertySetValues.SetValue(pNPC, "RoleDescription", m_roleDescription.Text);
			// For the DropDownList combo boxes, Text is the selected item's text. m_tradeCategory
			// has no DropDownList style, so any typed text is stored as well.
			eCPropertySetValues.SetValue(pNPC, "Gender", m_gender.Text);
			eCPropertySetValues.SetValue(pNPC, "TradeCategory", m_tradeCategory.Text);
			eCPropertySetValues.SetValue(pNPC, "Species", m_race.Text);
			eCPropertySetValues.SetValue(pNPC, "PartyArea", m_partyArea.Text);
			eCPropertySetValues.SetValue(pNPC, "GuardPoint", m_textGuardPoint.Text);
			eCPropertySetValues.SetValue(pNPC, "Level", m_level.Text);
			eCPropertySetValues.SetValue(pNPC, "LevelMax", m_levelMax.Text);
			eCPropertySetValues.SetValue(pNPC, "Routine", m_routine.Text);
			eCPropertySetValues.SetValue(pNPC, "Enclave", m_enclave.Text);
			eCPropertySetValues.SetValue(pNPC, "Type", m_type.Text);
			eCPropertySetValues.SetValue(pNPC, "Class", m_class.Text);
			eCPropertySetValues.SetValue(pNPC, "PoliticalAlignment", m_politicalAlignment.Text);
			// Each multi-value key is replaced as a whole with the current list contents, not
			// merged.
			eCPropertySetValues.SetValues(pNPC, "TeachAttribute", GetListTexts(m_listAttribs));
			eCPropertySetValues.SetValues(pNPC, "TeachPerk", GetListTexts(m_listTraits));
			// Only the first four parts of each routine are joined. For example,
			// ["Day","Bed","Forge","Tavern","","",""] is stored as "Day;Bed;Forge;Tavern", which
			// drops the padding added in SetNPC.
			eCPropertySetValues.SetValues(pNPC, "DailyRoutine", m_arrRoutines.ConvertAll(arrRoutine => string.Join(";", arrRoutine, 0, 4)));
		}

		/// <summary>
		/// Only a selected NPC is shown; selecting anything else leaves the panel as it is.
		/// </summary>
		protected void OnSelectEntity(Object a_pSender, aCSelectEntityEventArgs a_pArgs)
		{
			// An entity without the NPC property set is ignored, so the panel keeps its current
			// character.
			if (a_pArgs.m_pSelectedEntity != null && eCPropertySetValues.GetPropertySet(a_pArgs.m_pSelectedEntity, "gCNPC_PS") != null)
			{
				SetNPC(a_pArgs.m_pSelectedEntity);
			}
		}

		/// <summary>
		/// Writes the picked entity into the field whose Pick button started the pick.
		/// </summary>
		protected void OnPickingCompleted(Object a_pSender, aCPickingCompletedEventArgs a_pArgs)
		{
			// The mode is read and cleared before the checks below, so any completed pick ends the
			// pending one even when it is ignored.
			int iPickMode = *m_pEnuPickMode;
			*m_pEnuPickMode = ePK_NONE;
			// The call returns when there is no character or no pending mode, when the
			// picked-entities block is null, or when the second int of that block is zero.
			if (m_pNPC == null || iPickMode == ePK_NONE || a_pArgs.m_parrPickedEntities == null || ((int*)a_pArgs.m_parrPickedEntities)[1] == 0)
			{
				return;
			}
			// The first int of the block is read as the address of an array of entity pointers,
			// and its first element is taken as the picked entity.
			eCEntity* pPicked = (eCEntity*)((int*)((int*)a_pArgs.m_parrPickedEntities)[0])[0];
			string strName = new string(Module1.GetText(&pPicked->m_strName));
			switch (iPickMode)
			{
				// Sleep, work and relax also go into the selected routine's slots 1, 2 and 3. The
				// guard point is a plain property and is not tied to a routine.
				case ePK_EDIT_NPC_SLEEP:
					m_textSleepPoint.Text = strName;
					SetRoutinePoint(1, strName);
					break;
				case ePK_EDIT_NPC_WORK:
					m_textWorkPoint.Text = strName;
					SetRoutinePoint(2, strName);
					break;
				case ePK_EDIT_NPC_RELAX:
					m_textRelaxPoint.Text = strName;
					SetRoutinePoint(3, strName);
					break;
				case ePK_EDIT_NPC_GUARD:
					m_textGuardPoint.Text = strName;
					break;
			}
			// Saving straight away means the picked point is stored without pressing Replace.
			SetNPCFromDialog();
		}

		private void SetRoutinePoint(int a_iField, string a_strName)
		{
			// With no routine selected, the point stays only in its text box, where OnRoutineAdd
			// takes it for a new routine.
			if (m_listRoutines.SelectedIndex >= 0)
			{
				m_arrRoutines[m_listRoutines.SelectedIndex][a_iField] = a_strName;
			}
		}

		/// <summary>
		/// Replaces the NPC's values with those of the panel.
		/// </summary>
		private void OnReplace(object sender, System.EventArgs e)
		{
			SetNPCFromDialog();
		}

		/// <summary>
		/// The enclave is chosen among the world's enclaves through the entity selector.
		/// </summary>
		private void OnEditDoubleClick(object sender, System.EventArgs e)
		{
			aCFormDialogEntitySelector pDialog = new aCFormDialogEntitySelector();
			// Every other filter is cleared so the selector lists only enclaves.
			foreach (CheckBox pFilter in new CheckBox[] { pDialog.m_filterTemplates, pDialog.m_filterStaticEntities, pDialog.m_filterDynamicEntities, pDialog.m_filterNPCs, pDialog.m_filterItems, pDialog.m_filterInteractObjects, pDialog.m_filterParticles, pDialog.m_filterTreasureSets })
			{
				pFilter.Checked = false;
			}
			pDialog.m_filterEnclaves.Checked = true;
			// The filters are set before UpdateListBox so the list is built from this filter set.
			pDialog.EnableFilters(false);
			pDialog.UpdateListBox();
			// Cancelling, or confirming with no entity chosen, leaves the enclave text unchanged.
			if (pDialog.ShowDialog(this) == DialogResult.OK && pDialog.m_pCurrentEntity != null)
			{
				m_enclave.Text = new string(Module1.GetText(&pDialog.m_pCurrentEntity->m_strName));
			}
			// The dialog is destroyed whatever the result.
			pDialog.Destroy();
		}

		/// <summary>
		/// A double-clicked point selects its entity in the world.
		/// </summary>
		private void SelectPointEntity(TextBox a_pText)
		{
			// The entity is looked up by the name held in the text box; when no entity matches,
			// nothing is selected.
			eCEntity* pEntity = eCPropertySetValues.FindEntity(a_pText.Text);
			if (pEntity != null)
			{
				aCApplication.MainForm.DoSelectEntity(pEntity, false);
			}
		}

		private void OnTextSleepPointDoubleClick(object sender, System.EventArgs e)
		{
			SelectPointEntity(m_textSleepPoint);
		}

		private void OnTextWorkPointDoubleClick(object sender, System.EventArgs e)
		{
			SelectPointEntity(m_textWorkPoint);
		}

		private void OnTextRelaxPointDoubleClick(object sender, System.EventArgs e)
		{
			SelectPointEntity(m_textRelaxPoint);
		}

		private void OnTextGuardPointDoubleClick(object sender, System.EventArgs e)
		{
			SelectPointEntity(m_textGuardPoint);
		}

		/// <summary>
		/// Delete removes the selected entries of a teach list.
		/// </summary>
		private void OnListKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// The cast assumes the sender is a ListView, which holds for the two teach lists
				// this handler is attached to.
				RemoveSelectedItems((ListView)sender);
			}
		}

		private void RemoveSelectedItems(ListView a_pList)
		{
			// The loop always removes the first selected item, because the selected collection
			// shrinks with each removal.
			while (a_pList.SelectedItems.Count > 0)
			{
				a_pList.Items.Remove(a_pList.SelectedItems[0]);
			}
			SetNPCFromDialog();
		}

		private void OnListSubItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
		{
			// The edited text is copied into the item before saving, since GetListTexts reads
			// Items[i].Text.
			e.Item.SubItems[e.SubItem].Text = e.DisplayText;
			SetNPCFromDialog();
		}

		private void AddTeachItem(ListViewEx.ListViewEx a_pList)
		{
			if (m_pNPC != null)
			{
				// An empty row is added and opened for editing at once; its value reaches the
				// property set when editing ends in OnListSubItemEndEditing.
				ListViewItem pItem = a_pList.Items.Add("");
				a_pList.StartEditing(m_editText, pItem, 0);
			}
		}

		private void m_teachAttribAdd_Click(object sender, System.EventArgs e)
		{
			AddTeachItem(m_listAttribs);
		}

		private void m_teachPerkAdd_Click(object sender, System.EventArgs e)
		{
			AddTeachItem(m_listTraits);
		}

		private void m_teachAttribRem_Click(object sender, System.EventArgs e)
		{
			RemoveSelectedItems(m_listAttribs);
		}

		private void m_teachPerkRem_Click(object sender, System.EventArgs e)
		{
			RemoveSelectedItems(m_listTraits);
		}

		/// <summary>
		/// Shows the selected routine's name and points.
		/// </summary>
		private void OnListRoutinesSelChanged(object sender, System.EventArgs e)
		{
			// With no selection (-1), the detail fields keep whatever they last showed.
			if (m_listRoutines.SelectedIndex >= 0)
			{
				string[] arrRoutine = m_arrRoutines[m_listRoutines.SelectedIndex];
				m_routineName.Text = arrRoutine[0];
				m_textSleepPoint.Text = arrRoutine[1];
				m_textWorkPoint.Text = arrRoutine[2];
				m_textRelaxPoint.Text = arrRoutine[3];
			}
		}

		/// <summary>
		/// Typing a name renames the selected routine.
		/// </summary>
		private void OnRoutineNameTextChanged(object sender, System.EventArgs e)
		{
			int iRoutine = m_listRoutines.SelectedIndex;
			// The comparison stops a write-back when OnListRoutinesSelChanged sets the box to the
			// routine's stored name.
			if (iRoutine >= 0 && m_arrRoutines[iRoutine][0] != m_routineName.Text)
			{
				m_arrRoutines[iRoutine][0] = m_routineName.Text;
				m_listRoutines.Items[iRoutine] = m_routineName.Text;
				SetNPCFromDialog();
			}
		}

		/// <summary>
		/// Adds a routine with the typed name and the shown points.
		/// </summary>
		private void OnRoutineAdd(object sender, System.EventArgs e)
		{
			// A routine needs a character and a non-empty name. Its points may be empty.
			if (m_pNPC == null || m_routineName.Text == "")
			{
				return;
			}
			m_arrRoutines.Add(new string[] { m_routineName.Text, m_textSleepPoint.Text, m_textWorkPoint.Text, m_textRelaxPoint.Text });
			// Items.Add returns the new index, and selecting it fires OnListRoutinesSelChanged,
			// which shows the same values again.
			m_listRoutines.SelectedIndex = m_listRoutines.Items.Add(m_routineName.Text);
			SetNPCFromDialog();
		}

		private void OnRoutineRemove(object sender, System.EventArgs e)
		{
			int iRoutine = m_listRoutines.SelectedIndex;
			if (iRoutine >= 0)
			{
				// The entry is removed from both collections at the same index to keep them
				// matched.
				m_arrRoutines.RemoveAt(iRoutine);
				m_listRoutines.Items.RemoveAt(iRoutine);
				SetNPCFromDialog();
			}
		}

		/// <summary>
		/// Values stored in m_pEnuPickMode; ePK_NONE means no pick is pending. Handlers compare
		/// against these numbers, so the values must stay distinct.
		/// </summary>
		protected const int ePK_NONE = 0;
		protected const int ePK_EDIT_NPC_SLEEP = 1;
		protected const int ePK_EDIT_NPC_WORK = 2;
		protected const int ePK_EDIT_NPC_RELAX = 3;
		protected const int ePK_EDIT_NPC_GUARD = 4;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_pickSleepPoint;
		private System.Windows.Forms.Button m_buttonPickWorkPoint;
		private System.Windows.Forms.TextBox m_textSleepPoint;
		private System.Windows.Forms.TextBox m_textWorkPoint;
		private System.Windows.Forms.TextBox m_textRelaxPoint;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button m_newInfo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.TextBox m_entityName;
		private System.Windows.Forms.TextBox m_focusName;
		private System.Windows.Forms.TextBox m_voiceName;
		private System.Windows.Forms.TextBox m_roleDescription;
		private System.Windows.Forms.TextBox m_level;
		private System.Windows.Forms.ComboBox m_politicalAlignment;
		private System.Windows.Forms.ComboBox m_gender;
		private System.Windows.Forms.ComboBox m_race;
		private System.Windows.Forms.ComboBox m_class;
		private System.Windows.Forms.TextBox m_routine;
		private System.Windows.Forms.ComboBox m_tradeCategory;
		private System.Windows.Forms.TextBox m_partyArea;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button m_replace;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox m_enclave;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.TextBox m_levelMax;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox m_type;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label15;
		private ListViewEx.ListViewEx m_listAttribs;
		private ListViewEx.ListViewEx m_listTraits;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.GroupBox Routines;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ListBox m_listRoutines;
		private System.Windows.Forms.Button m_btRoutineAdd;
		private System.Windows.Forms.Button m_btRoutineRemove;
		private System.Windows.Forms.TextBox m_routineName;
		private System.Windows.Forms.TextBox m_editText;
		private System.Windows.Forms.TextBox m_textGuardPoint;
		private System.Windows.Forms.Button m_pickGuardPoint;
		private System.Windows.Forms.Button m_teachAttribAdd;
		private System.Windows.Forms.Button m_teachPerkAdd;
		private System.Windows.Forms.Button m_teachAttribRem;
		private System.Windows.Forms.Button m_teachPerkRem;
		private System.Windows.Forms.Button m_buttonPickRelaxPoint;

		/// <summary>
		/// This is the backing field of DockContent; _Invalidate clears it.
		/// </summary>
		protected Crownwood.Magic.Docking.Content m_pDockingContent;
		/// <summary>
		/// Native entity being edited, or null when the panel is empty; it is compared by address
		/// against entities in select, deselect and delete events.
		/// </summary>
		protected eCEntity* m_pNPC;
		/// <summary>
		/// Null until Create allocates it and again after Destroy frees it. It holds one of the
		/// ePK_ values.
		/// </summary>
		protected int* m_pEnuPickMode;
		/// <summary>
		/// The shown NPC's routines: name, sleep, work and relax point.
		/// </summary>
		private System.Collections.Generic.List<string[]> m_arrRoutines = new System.Collections.Generic.List<string[]>();
	}
}
