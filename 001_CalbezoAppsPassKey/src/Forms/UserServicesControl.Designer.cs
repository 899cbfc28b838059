namespace Calbezo.Apps.PassKey.Forms;

partial class UserServicesControl
{
	private System.ComponentModel.IContainer components = null;

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		_services_LB = new ListBox();
		_serviceName_TB = new TextBox();
		_serviceUrl_TB = new TextBox();
		label2 = new Label();
		_accounts_LB = new ListBox();
		_accountLabel_TB = new TextBox();
		label3 = new Label();
		_accountNotes_TB = new RichTextBox();
		_username_TB = new TextBox();
		label5 = new Label();
		_password_L = new Label();
		groupBox1 = new GroupBox();
		groupBox2 = new GroupBox();
		groupBox4 = new GroupBox();
		_serviceNotes_TB = new RichTextBox();
		_deleteAccount_B = new Button();
		_openUrl_B = new Button();
		groupBox3 = new GroupBox();
		_usernameQrCode_B = new Button();
		_passwordQrCode_B = new Button();
		_remind_CKB = new CheckBox();
		label4 = new Label();
		_secondaryMail_TB = new TextBox();
		label1 = new Label();
		_phoneNumber_TB = new TextBox();
		_password_PTB = new Calbezo.Common.Forms.YPrivateTextBox();
		_copy_B = new Button();
		menuStrip1 = new MenuStrip();
		saveToolStripMenuItem = new ToolStripMenuItem();
		editUserToolStripMenuItem = new ToolStripMenuItem();
		aboutToolStripMenuItem = new ToolStripMenuItem();
		logoutToolStripMenuItem = new ToolStripMenuItem();
		generateRandomPasswordToolStripMenuItem = new ToolStripMenuItem();
		showLogsToolStripMenuItem = new ToolStripMenuItem();
		filterToolStripMenuItem = new ToolStripMenuItem();
		showWarningsToolStripMenuItem = new ToolStripMenuItem();
		_deleteService_B = new Button();
		_serviceFilter_TB = new TextBox();
		_clear_B = new Button();
		groupBox5 = new GroupBox();
		label8 = new Label();
		_textFilter_TB = new TextBox();
		label7 = new Label();
		_identifierFilter_TB = new TextBox();
		label6 = new Label();
		groupBox1.SuspendLayout();
		groupBox2.SuspendLayout();
		groupBox4.SuspendLayout();
		groupBox3.SuspendLayout();
		menuStrip1.SuspendLayout();
		groupBox5.SuspendLayout();
		SuspendLayout();
		// 
		// _services_LB
		// 
		_services_LB.BackColor = Color.Black;
		_services_LB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_services_LB.ForeColor = Color.White;
		_services_LB.FormattingEnabled = true;
		_services_LB.HorizontalScrollbar = true;
		_services_LB.ItemHeight = 15;
		_services_LB.Location = new Point(12, 89);
		_services_LB.Name = "_services_LB";
		_services_LB.Size = new Size(250, 469);
		_services_LB.TabIndex = 30;
		// 
		// _serviceName_TB
		// 
		_serviceName_TB.BackColor = Color.Black;
		_serviceName_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_serviceName_TB.ForeColor = Color.White;
		_serviceName_TB.Location = new Point(366, 91);
		_serviceName_TB.Name = "_serviceName_TB";
		_serviceName_TB.Size = new Size(221, 21);
		_serviceName_TB.TabIndex = 40;
		// 
		// _serviceUrl_TB
		// 
		_serviceUrl_TB.BackColor = Color.Black;
		_serviceUrl_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_serviceUrl_TB.ForeColor = Color.White;
		_serviceUrl_TB.Location = new Point(99, 25);
		_serviceUrl_TB.Name = "_serviceUrl_TB";
		_serviceUrl_TB.Size = new Size(450, 21);
		_serviceUrl_TB.TabIndex = 70;
		// 
		// label2
		// 
		label2.AutoSize = true;
		label2.Location = new Point(6, 28);
		label2.Name = "label2";
		label2.Size = new Size(74, 15);
		label2.TabIndex = 3;
		label2.Text = "Service URL :";
		// 
		// _accounts_LB
		// 
		_accounts_LB.BackColor = Color.Black;
		_accounts_LB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_accounts_LB.ForeColor = Color.White;
		_accounts_LB.FormattingEnabled = true;
		_accounts_LB.HorizontalScrollbar = true;
		_accounts_LB.ItemHeight = 15;
		_accounts_LB.Location = new Point(6, 54);
		_accounts_LB.Name = "_accounts_LB";
		_accounts_LB.Size = new Size(250, 199);
		_accounts_LB.TabIndex = 80;
		// 
		// _accountLabel_TB
		// 
		_accountLabel_TB.BackColor = Color.Black;
		_accountLabel_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_accountLabel_TB.ForeColor = Color.White;
		_accountLabel_TB.Location = new Point(107, 25);
		_accountLabel_TB.Name = "_accountLabel_TB";
		_accountLabel_TB.Size = new Size(291, 21);
		_accountLabel_TB.TabIndex = 120;
		// 
		// label3
		// 
		label3.AutoSize = true;
		label3.Location = new Point(6, 28);
		label3.Name = "label3";
		label3.Size = new Size(86, 15);
		label3.TabIndex = 2;
		label3.Text = "Account label :";
		// 
		// _accountNotes_TB
		// 
		_accountNotes_TB.AcceptsTab = true;
		_accountNotes_TB.BackColor = Color.Black;
		_accountNotes_TB.Dock = DockStyle.Fill;
		_accountNotes_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_accountNotes_TB.ForeColor = Color.White;
		_accountNotes_TB.Location = new Point(3, 19);
		_accountNotes_TB.Name = "_accountNotes_TB";
		_accountNotes_TB.Size = new Size(386, 214);
		_accountNotes_TB.TabIndex = 170;
		_accountNotes_TB.Text = "";
		// 
		// _username_TB
		// 
		_username_TB.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
		_username_TB.AutoCompleteSource = AutoCompleteSource.CustomSource;
		_username_TB.BackColor = Color.Black;
		_username_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_username_TB.ForeColor = Color.White;
		_username_TB.Location = new Point(107, 54);
		_username_TB.Name = "_username_TB";
		_username_TB.Size = new Size(257, 21);
		_username_TB.TabIndex = 130;
		// 
		// label5
		// 
		label5.AutoSize = true;
		label5.Location = new Point(6, 57);
		label5.Name = "label5";
		label5.Size = new Size(66, 15);
		label5.TabIndex = 5;
		label5.Text = "Username :";
		// 
		// _password_L
		// 
		_password_L.AutoSize = true;
		_password_L.Location = new Point(6, 86);
		_password_L.Name = "_password_L";
		_password_L.Size = new Size(63, 15);
		_password_L.TabIndex = 7;
		_password_L.Text = "Password :";
		// 
		// groupBox1
		// 
		groupBox1.Controls.Add(_accountNotes_TB);
		groupBox1.ForeColor = Color.White;
		groupBox1.Location = new Point(6, 167);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new Size(392, 236);
		groupBox1.TabIndex = 160;
		groupBox1.TabStop = false;
		groupBox1.Text = "Account Notes";
		// 
		// groupBox2
		// 
		groupBox2.Controls.Add(groupBox4);
		groupBox2.Controls.Add(_deleteAccount_B);
		groupBox2.Controls.Add(_openUrl_B);
		groupBox2.Controls.Add(groupBox3);
		groupBox2.Controls.Add(label2);
		groupBox2.Controls.Add(_serviceUrl_TB);
		groupBox2.Controls.Add(_accounts_LB);
		groupBox2.ForeColor = Color.White;
		groupBox2.Location = new Point(267, 94);
		groupBox2.Name = "groupBox2";
		groupBox2.Size = new Size(671, 466);
		groupBox2.TabIndex = 60;
		groupBox2.TabStop = false;
		groupBox2.Text = "Service Name :";
		// 
		// groupBox4
		// 
		groupBox4.Controls.Add(_serviceNotes_TB);
		groupBox4.ForeColor = Color.White;
		groupBox4.Location = new Point(6, 259);
		groupBox4.Name = "groupBox4";
		groupBox4.Size = new Size(250, 195);
		groupBox4.TabIndex = 85;
		groupBox4.TabStop = false;
		groupBox4.Text = "Service Notes";
		// 
		// _serviceNotes_TB
		// 
		_serviceNotes_TB.AcceptsTab = true;
		_serviceNotes_TB.BackColor = Color.Black;
		_serviceNotes_TB.Dock = DockStyle.Fill;
		_serviceNotes_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_serviceNotes_TB.ForeColor = Color.White;
		_serviceNotes_TB.Location = new Point(3, 19);
		_serviceNotes_TB.Name = "_serviceNotes_TB";
		_serviceNotes_TB.Size = new Size(244, 173);
		_serviceNotes_TB.TabIndex = 0;
		_serviceNotes_TB.Text = "";
		// 
		// _deleteAccount_B
		// 
		_deleteAccount_B.FlatStyle = FlatStyle.Flat;
		_deleteAccount_B.Location = new Point(556, 50);
		_deleteAccount_B.Name = "_deleteAccount_B";
		_deleteAccount_B.Size = new Size(103, 23);
		_deleteAccount_B.TabIndex = 100;
		_deleteAccount_B.Text = "Delete Account";
		_deleteAccount_B.UseVisualStyleBackColor = true;
		// 
		// _openUrl_B
		// 
		_openUrl_B.FlatStyle = FlatStyle.Flat;
		_openUrl_B.Location = new Point(556, 24);
		_openUrl_B.Name = "_openUrl_B";
		_openUrl_B.Size = new Size(103, 23);
		_openUrl_B.TabIndex = 80;
		_openUrl_B.Text = "Open URL";
		_openUrl_B.UseVisualStyleBackColor = true;
		// 
		// groupBox3
		// 
		groupBox3.Controls.Add(_usernameQrCode_B);
		groupBox3.Controls.Add(_passwordQrCode_B);
		groupBox3.Controls.Add(_remind_CKB);
		groupBox3.Controls.Add(label4);
		groupBox3.Controls.Add(_secondaryMail_TB);
		groupBox3.Controls.Add(label1);
		groupBox3.Controls.Add(_phoneNumber_TB);
		groupBox3.Controls.Add(_password_PTB);
		groupBox3.Controls.Add(_copy_B);
		groupBox3.Controls.Add(label3);
		groupBox3.Controls.Add(groupBox1);
		groupBox3.Controls.Add(_accountLabel_TB);
		groupBox3.Controls.Add(label5);
		groupBox3.Controls.Add(_username_TB);
		groupBox3.Controls.Add(_password_L);
		groupBox3.ForeColor = Color.White;
		groupBox3.Location = new Point(261, 54);
		groupBox3.Name = "groupBox3";
		groupBox3.Size = new Size(405, 409);
		groupBox3.TabIndex = 110;
		groupBox3.TabStop = false;
		groupBox3.Text = "Account";
		// 
		// _usernameQrCode_B
		// 
		_usernameQrCode_B.BackgroundImage = Properties.Resources.qrcode_icon;
		_usernameQrCode_B.BackgroundImageLayout = ImageLayout.Zoom;
		_usernameQrCode_B.FlatStyle = FlatStyle.Flat;
		_usernameQrCode_B.Location = new Point(370, 50);
		_usernameQrCode_B.Name = "_usernameQrCode_B";
		_usernameQrCode_B.Size = new Size(28, 28);
		_usernameQrCode_B.TabIndex = 164;
		_usernameQrCode_B.UseVisualStyleBackColor = true;
		// 
		// _passwordQrCode_B
		// 
		_passwordQrCode_B.BackgroundImage = Properties.Resources.qrcode_icon;
		_passwordQrCode_B.BackgroundImageLayout = ImageLayout.Zoom;
		_passwordQrCode_B.FlatStyle = FlatStyle.Flat;
		_passwordQrCode_B.Location = new Point(370, 79);
		_passwordQrCode_B.Name = "_passwordQrCode_B";
		_passwordQrCode_B.Size = new Size(28, 28);
		_passwordQrCode_B.TabIndex = 152;
		_passwordQrCode_B.UseVisualStyleBackColor = true;
		// 
		// _remind_CKB
		// 
		_remind_CKB.AutoSize = true;
		_remind_CKB.Location = new Point(107, 0);
		_remind_CKB.Name = "_remind_CKB";
		_remind_CKB.Size = new Size(121, 19);
		_remind_CKB.TabIndex = 115;
		_remind_CKB.Text = "Remind to update";
		_remind_CKB.UseVisualStyleBackColor = true;
		// 
		// label4
		// 
		label4.AutoSize = true;
		label4.Location = new Point(7, 143);
		label4.Name = "label4";
		label4.Size = new Size(94, 15);
		label4.TabIndex = 163;
		label4.Text = "Secondary mail :";
		// 
		// _secondaryMail_TB
		// 
		_secondaryMail_TB.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
		_secondaryMail_TB.AutoCompleteSource = AutoCompleteSource.CustomSource;
		_secondaryMail_TB.BackColor = Color.Black;
		_secondaryMail_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_secondaryMail_TB.ForeColor = Color.White;
		_secondaryMail_TB.Location = new Point(107, 140);
		_secondaryMail_TB.Name = "_secondaryMail_TB";
		_secondaryMail_TB.Size = new Size(292, 21);
		_secondaryMail_TB.TabIndex = 157;
		// 
		// label1
		// 
		label1.AutoSize = true;
		label1.Location = new Point(6, 116);
		label1.Name = "label1";
		label1.Size = new Size(92, 15);
		label1.TabIndex = 161;
		label1.Text = "Phone number :";
		// 
		// _phoneNumber_TB
		// 
		_phoneNumber_TB.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
		_phoneNumber_TB.AutoCompleteSource = AutoCompleteSource.CustomSource;
		_phoneNumber_TB.BackColor = Color.Black;
		_phoneNumber_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_phoneNumber_TB.ForeColor = Color.White;
		_phoneNumber_TB.Location = new Point(107, 113);
		_phoneNumber_TB.Name = "_phoneNumber_TB";
		_phoneNumber_TB.Size = new Size(291, 21);
		_phoneNumber_TB.TabIndex = 154;
		// 
		// _password_PTB
		// 
		_password_PTB.AllowCopy = false;
		_password_PTB.AllowCut = false;
		_password_PTB.BackColor = Color.Black;
		_password_PTB.CharacterNumber = 0;
		_password_PTB.EnableAllShortcuts = true;
		_password_PTB.ForeColor = Color.White;
		_password_PTB.Location = new Point(107, 83);
		_password_PTB.Name = "_password_PTB";
		_password_PTB.OffFocusDisplayBehavior = Calbezo.Common.Forms.YPrivateTextBox.YPrivateTextBoxOffFocusDisplayBehavior.HidePrivateText;
		_password_PTB.PasswordChar = '¤';
		_password_PTB.ShowPrivateTextBehavior = Calbezo.Common.Forms.YPrivateTextBox.YPrivateTextBoxShowPrivateTextBehavior.HoldToShow;
		_password_PTB.Size = new Size(202, 21);
		_password_PTB.TabIndex = 140;
		_password_PTB.UseDarkIcon = true;
		// 
		// _copy_B
		// 
		_copy_B.FlatStyle = FlatStyle.Flat;
		_copy_B.Location = new Point(315, 79);
		_copy_B.Name = "_copy_B";
		_copy_B.Size = new Size(49, 28);
		_copy_B.TabIndex = 150;
		_copy_B.Text = "Copy";
		_copy_B.UseVisualStyleBackColor = true;
		// 
		// menuStrip1
		// 
		menuStrip1.BackColor = Color.Black;
		menuStrip1.Items.AddRange(new ToolStripItem[] { saveToolStripMenuItem, editUserToolStripMenuItem, aboutToolStripMenuItem, logoutToolStripMenuItem, generateRandomPasswordToolStripMenuItem, showLogsToolStripMenuItem, filterToolStripMenuItem, showWarningsToolStripMenuItem });
		menuStrip1.Location = new Point(0, 0);
		menuStrip1.Name = "menuStrip1";
		menuStrip1.Size = new Size(950, 24);
		menuStrip1.TabIndex = 5;
		menuStrip1.Text = "menuStrip1";
		// 
		// saveToolStripMenuItem
		// 
		saveToolStripMenuItem.BackColor = Color.Black;
		saveToolStripMenuItem.ForeColor = Color.White;
		saveToolStripMenuItem.Name = "saveToolStripMenuItem";
		saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
		saveToolStripMenuItem.Size = new Size(43, 20);
		saveToolStripMenuItem.Text = "Save";
		saveToolStripMenuItem.Click += _saveToolStripMenuItem_Click;
		// 
		// editUserToolStripMenuItem
		// 
		editUserToolStripMenuItem.ForeColor = Color.White;
		editUserToolStripMenuItem.Name = "editUserToolStripMenuItem";
		editUserToolStripMenuItem.Size = new Size(86, 20);
		editUserToolStripMenuItem.Text = "User settings";
		editUserToolStripMenuItem.Click += _editUserToolStripMenuItem_Click;
		// 
		// aboutToolStripMenuItem
		// 
		aboutToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
		aboutToolStripMenuItem.ForeColor = Color.White;
		aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
		aboutToolStripMenuItem.Size = new Size(24, 20);
		aboutToolStripMenuItem.Text = "?";
		aboutToolStripMenuItem.Click += _aboutToolStripMenuItem_Click;
		// 
		// logoutToolStripMenuItem
		// 
		logoutToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
		logoutToolStripMenuItem.ForeColor = Color.White;
		logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
		logoutToolStripMenuItem.Size = new Size(57, 20);
		logoutToolStripMenuItem.Text = "Logout";
		logoutToolStripMenuItem.Click += _logoutToolStripMenuItem_Click;
		// 
		// generateRandomPasswordToolStripMenuItem
		// 
		generateRandomPasswordToolStripMenuItem.ForeColor = Color.White;
		generateRandomPasswordToolStripMenuItem.Name = "generateRandomPasswordToolStripMenuItem";
		generateRandomPasswordToolStripMenuItem.Size = new Size(164, 20);
		generateRandomPasswordToolStripMenuItem.Text = "Generate random Password";
		generateRandomPasswordToolStripMenuItem.Click += _generateRandomPasswordToolStripMenuItem_Click;
		// 
		// showLogsToolStripMenuItem
		// 
		showLogsToolStripMenuItem.BackColor = Color.Black;
		showLogsToolStripMenuItem.ForeColor = Color.White;
		showLogsToolStripMenuItem.Name = "showLogsToolStripMenuItem";
		showLogsToolStripMenuItem.Size = new Size(73, 20);
		showLogsToolStripMenuItem.Text = "Show logs";
		showLogsToolStripMenuItem.Click += _showLogsToolStripMenuItem_Click;
		// 
		// filterToolStripMenuItem
		// 
		filterToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
		filterToolStripMenuItem.BackColor = Color.Black;
		filterToolStripMenuItem.ForeColor = Color.White;
		filterToolStripMenuItem.Name = "filterToolStripMenuItem";
		filterToolStripMenuItem.ShortcutKeys = Keys.F3;
		filterToolStripMenuItem.Size = new Size(48, 20);
		filterToolStripMenuItem.Text = "_filter";
		filterToolStripMenuItem.Visible = false;
		filterToolStripMenuItem.Click += _filterToolStripMenuItem_Click;
		// 
		// showWarningsToolStripMenuItem
		// 
		showWarningsToolStripMenuItem.ForeColor = Color.White;
		showWarningsToolStripMenuItem.Name = "showWarningsToolStripMenuItem";
		showWarningsToolStripMenuItem.Size = new Size(99, 20);
		showWarningsToolStripMenuItem.Text = "Show warnings";
		showWarningsToolStripMenuItem.Click += _showWarningsToolStripMenuItem_Click;
		// 
		// _deleteService_B
		// 
		_deleteService_B.FlatStyle = FlatStyle.Flat;
		_deleteService_B.Location = new Point(823, 92);
		_deleteService_B.Name = "_deleteService_B";
		_deleteService_B.Size = new Size(103, 23);
		_deleteService_B.TabIndex = 50;
		_deleteService_B.Text = "Delete Service";
		_deleteService_B.UseVisualStyleBackColor = true;
		// 
		// _serviceFilter_TB
		// 
		_serviceFilter_TB.BackColor = Color.Black;
		_serviceFilter_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_serviceFilter_TB.ForeColor = Color.White;
		_serviceFilter_TB.Location = new Point(62, 22);
		_serviceFilter_TB.Name = "_serviceFilter_TB";
		_serviceFilter_TB.Size = new Size(200, 21);
		_serviceFilter_TB.TabIndex = 10;
		// 
		// _clear_B
		// 
		_clear_B.FlatStyle = FlatStyle.Flat;
		_clear_B.Location = new Point(876, 20);
		_clear_B.Name = "_clear_B";
		_clear_B.Size = new Size(44, 23);
		_clear_B.TabIndex = 25;
		_clear_B.Text = "Clear";
		_clear_B.UseVisualStyleBackColor = true;
		// 
		// groupBox5
		// 
		groupBox5.Controls.Add(label8);
		groupBox5.Controls.Add(_textFilter_TB);
		groupBox5.Controls.Add(label7);
		groupBox5.Controls.Add(_identifierFilter_TB);
		groupBox5.Controls.Add(label6);
		groupBox5.Controls.Add(_serviceFilter_TB);
		groupBox5.Controls.Add(_clear_B);
		groupBox5.ForeColor = Color.White;
		groupBox5.Location = new Point(12, 27);
		groupBox5.Name = "groupBox5";
		groupBox5.Size = new Size(926, 55);
		groupBox5.TabIndex = 112;
		groupBox5.TabStop = false;
		groupBox5.Text = "Filters";
		// 
		// label8
		// 
		label8.AutoSize = true;
		label8.Location = new Point(563, 24);
		label8.Name = "label8";
		label8.Size = new Size(34, 15);
		label8.TabIndex = 25;
		label8.Text = "Text :";
		// 
		// _textFilter_TB
		// 
		_textFilter_TB.BackColor = Color.Black;
		_textFilter_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_textFilter_TB.ForeColor = Color.White;
		_textFilter_TB.Location = new Point(603, 21);
		_textFilter_TB.Name = "_textFilter_TB";
		_textFilter_TB.Size = new Size(267, 21);
		_textFilter_TB.TabIndex = 20;
		// 
		// label7
		// 
		label7.AutoSize = true;
		label7.Location = new Point(275, 24);
		label7.Name = "label7";
		label7.Size = new Size(67, 15);
		label7.TabIndex = 23;
		label7.Text = "Identifiant :";
		// 
		// _identifierFilter_TB
		// 
		_identifierFilter_TB.BackColor = Color.Black;
		_identifierFilter_TB.Font = new Font("Courier New", 9F, FontStyle.Regular, GraphicsUnit.Point);
		_identifierFilter_TB.ForeColor = Color.White;
		_identifierFilter_TB.Location = new Point(348, 22);
		_identifierFilter_TB.Name = "_identifierFilter_TB";
		_identifierFilter_TB.Size = new Size(200, 21);
		_identifierFilter_TB.TabIndex = 15;
		// 
		// label6
		// 
		label6.AutoSize = true;
		label6.Location = new Point(6, 25);
		label6.Name = "label6";
		label6.Size = new Size(50, 15);
		label6.TabIndex = 21;
		label6.Text = "Service :";
		// 
		// UserServicesControl
		// 
		AutoScaleDimensions = new SizeF(7F, 15F);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.Black;
		Controls.Add(groupBox5);
		Controls.Add(_deleteService_B);
		Controls.Add(_serviceName_TB);
		Controls.Add(_services_LB);
		Controls.Add(menuStrip1);
		Controls.Add(groupBox2);
		ForeColor = Color.White;
		MaximumSize = new Size(950, 570);
		MinimumSize = new Size(950, 570);
		Name = "UserServicesControl";
		Size = new Size(950, 570);
		groupBox1.ResumeLayout(false);
		groupBox2.ResumeLayout(false);
		groupBox2.PerformLayout();
		groupBox4.ResumeLayout(false);
		groupBox3.ResumeLayout(false);
		groupBox3.PerformLayout();
		menuStrip1.ResumeLayout(false);
		menuStrip1.PerformLayout();
		groupBox5.ResumeLayout(false);
		groupBox5.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	private ListBox _services_LB;
	private TextBox _serviceName_TB;
	private TextBox _serviceUrl_TB;
	private Label label2;
	private ListBox _accounts_LB;
	private TextBox _accountLabel_TB;
	private Label label3;
	private RichTextBox _accountNotes_TB;
	private TextBox _username_TB;
	private Label label5;
	private Label _password_L;
	private GroupBox groupBox1;
	private GroupBox groupBox2;
	private GroupBox groupBox3;
	private MenuStrip menuStrip1;
	private ToolStripMenuItem saveToolStripMenuItem;
	private Button _deleteService_B;
	private Button _openUrl_B;
	private Button _deleteAccount_B;
	private ToolStripMenuItem editUserToolStripMenuItem;
	private ToolStripMenuItem logoutToolStripMenuItem;
	private TextBox _serviceFilter_TB;
	private Button _clear_B;
	private ToolStripMenuItem generateRandomPasswordToolStripMenuItem;
	private Button _copy_B;
	private Calbezo.Common.Forms.YPrivateTextBox _password_PTB;
	private ToolStripMenuItem filterToolStripMenuItem;
	private GroupBox groupBox4;
	private RichTextBox _serviceNotes_TB;
	private Label label4;
	private TextBox _secondaryMail_TB;
	private Label label1;
	private TextBox _phoneNumber_TB;
	private GroupBox groupBox5;
	private Label label7;
	private TextBox _identifierFilter_TB;
	private Label label6;
	private Label label8;
	private TextBox _textFilter_TB;
	private CheckBox _remind_CKB;
	private ToolStripMenuItem showWarningsToolStripMenuItem;
	private ToolStripMenuItem showLogsToolStripMenuItem;
	private ToolStripMenuItem aboutToolStripMenuItem;
	private Button _passwordQrCode_B;
	private Button _usernameQrCode_B;
}
