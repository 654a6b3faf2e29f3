/*
 * Runs a borderless login dialog that holds two same-sized panels, the credential panel and the
 * proxy settings panel, and switches between them with BringToFront. Init loads the account, the
 * remember flag, the saved password and the proxy settings from the "main" INI section into the
 * controls and into Common.mProxySettings. A login click blocks on GeneralApi.LoginServer and, if
 * it succeeds, saves the account settings. It then loads group and config data on a background
 * task and afterwards starts the shared websocket with OnHandleWebsocketStatus subscribed. Socket
 * status changes are marshalled through Common.mExcelContext to SetInfoTips, which either closes
 * the dialog with OK or shows a message, and ShowMsg also clears the busy state so login can be
 * retried.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PriroTra;
using Newtonsoft.Json;
using System.IO;

namespace WelteRio
{
    public class LoginForm : Form
    {
        /// <summary>
        /// Cursor position inside pictureBox3 recorded on mouse down, so that dragging the header
        /// moves the borderless window by the cursor's offset from this point.
        /// </summary>
        private Point mPoint = new Point(0,0);
        /// <summary>
        /// Busy flag for an attempt in progress. It is set on click and cleared by ShowMsg or a
        /// failed LoginServer. After a successful login it stays set until a socket status calls
        /// ShowMsg or the form closes.
        /// </summary>
        private bool isLogining;
        /// <summary>
        /// Password visibility toggle, false meaning masked, which matches the '●' PasswordChar set
        /// by the designer.
        /// </summary>
        private bool btnCheck;

        /// <summary>
        /// InitializeComponent never assigns this container, so the null check in Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private Button LoginButton;
        private Label Ui_MsgLabel;
        private Button showProxyBtn;
        private Button Ui_SaveProxy;
        private Button closeBtn;
        private Panel mainPanel;
        private GGUserForm.GGTextBox Ui_PasswdText;
        private GGUserForm.GGTextBox Ui_UserText;
        private Button forgetPassed;
        private Panel panel4;
        private Panel panel3;
        private Label label7;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Button displayPwBtn;
        private Panel proxyPanel;
        private GGUserForm.GGCheckBox remenberCheckBox;
        private Button backBtn;
        private GGUserForm.GGCheckBox Ui_UseHttp;
        private Panel panel8;
        private Panel panel7;
        private Panel panel6;
        private Panel panel5;
        private GGUserForm.GGTextBox Ui_ProxyPasswd;
        private GGUserForm.GGTextBox Ui_ProxyUserName;
        private GGUserForm.GGTextBox Ui_ProxyPort;
        private GGUserForm.GGTextBox Ui_ProxyAddress;
        private Label errorLabel;
        private Panel proxyPasswdPanel;
        private Panel proxyPortPanel;
        private Panel proxyUserPanel;
        private Panel proxyAddressPanel;
        private Button cancelBtn;
        private PictureBox pictureBox3;

        public LoginForm()
        {
            InitializeComponent();
            // Reparenting onto the header picture makes the button's Transparent background show
            // the header image. pictureBox3 sits at 0,0, so the button's location stays the same
            // on screen.
            closeBtn.Parent = pictureBox3;
            Init();
        }
        #region 
        public void Init()
        {
            // mainPanel and proxyPanel share location 1,80 and size 488x308, so whichever panel is
            // brought to front is the one the user sees.
            mainPanel.BringToFront();
            Ui_UserText.Focus();
            LoginButton.Enabled = true;
            isLogining = false;
            Ui_UserText.Text = IniConfig.ReadIniData("main", "accountName") ;//获取用户的帐户信息
            // Only the exact string "1" turns the option on; an empty or any other value turns it
            // off.
            Ui_UseHttp.Checked = IniConfig.ReadIniData("main", "hasProxy") == "1" ? true : false;
            Common.mProxySettings.UseProxy = Ui_UseHttp.Checked;
            remenberCheckBox.Checked = IniConfig.ReadIniData("main", "remenber") == "1" ? true : false;
            SetProxyEnable(Ui_UseHttp.Checked);

            if (remenberCheckBox.Checked)
            {
                // The password saved by SetConfigData with Common.EncryptString is read back only
                // while the stored remember flag is "1".
                Ui_PasswdText.Text = Common.DecryptString(IniConfig.ReadIniData("main", "passwd"));
            }
            Ui_ProxyAddress.Text = IniConfig.ReadIniData("main", "ProxyAddress");
            Ui_ProxyPort.Text = IniConfig.ReadIniData("main", "ProxyPort");
            Ui_ProxyUserName.Text = IniConfig.ReadIniData("main", "ProxyUser");
            Ui_ProxyPasswd.Text = IniConfig.ReadIniData("main", "ProxyPasswd");
            int port;
            // Proxy settings are applied only when an address exists and the port parses. For
            // example, address set and port "8080" calls Init with 8080, while port "" leaves
            // mProxySettings as it was.
            if (!string.IsNullOrEmpty(Ui_ProxyAddress.Text) && int.TryParse(Ui_ProxyPort.Text, out port))
            {
                Common.mProxySettings.Init(Ui_ProxyAddress.Text, port, Ui_ProxyUserName.Text, Ui_ProxyPasswd.Text);
            }
        }
        private void LoginButton_Click(object sender, EventArgs e)
        {
            // Drops repeated clicks and Enter presses while an attempt is still running.
            if (isLogining)
            {
                return;
            }

            isLogining = true;
            LoginButton.Text = "登录中...";

            int serverType;
            // DevelopEnable overrides the server type only when it parses as an integer; otherwise
            // the previous Common.mServerType stays.
            if (int.TryParse(IniConfig.ReadIniData("main", "DevelopEnable"), out serverType))
            {
                Common.mServerType = serverType;
            }

            // LoginServer runs on the UI thread and the form does not respond until GeneralApi
            // returns.
            if (LoginServer())
            {
                // Exceptions are logged and not rethrown, so the websocket still starts when group
                // or config loading fails.
                Task.Run(() =>
                {
                    try
                    {
                        GeneralApi.GetPrivateGroup();
                        PriroTra.protoSrc.ConfigData.GetLocalConfigData();
                    }
                    catch (Exception ex)
                    {
                        GGLogger.AddMsg("login config: " + ex, "Error");
                    }
                }).GetAwaiter().OnCompleted(() =>
                {
                    // The awaiter continuation captures the click handler's synchronization
                    // context, so this code resumes on the UI thread. The existing socket is
                    // reused, and the handler is added once per successful login.
                    if (Common.mWebSocket == null)
                    {
                        Common.mWebSocket = new GGWebSocket();
                    }
                    Common.mWebSocket.WebsocketStatusEvent += OnHandleWebsocketStatus;
                    Common.mWebSocket.StartConnect(true);
                });
            }
            else
            {
                // LoginServer already called ShowMsg on failure; this resets the same state again
                // before returning.
                isLogining = false;
                LoginButton.Text = "登录";
            }
        }
        private void ShowProxyBtn_Click(object sender, EventArgs e)
        {
            proxyPanel.BringToFront();
        }
        /// <summary>
        /// Disabled fields get a (240,240,240) background, the same colour the designer gives the
        /// wrapper panels; enabled fields show transparent.
        /// </summary>
        private void SetProxyEnable(bool enable)
        {
            Ui_ProxyAddress.Enabled = enable;
            Ui_ProxyPort.Enabled = enable;
            Ui_ProxyUserName.Enabled = enable;
            Ui_ProxyPasswd.Enabled = enable;

            proxyAddressPanel.BackColor =  enable ? Color.Transparent : Color.FromArgb(240,240,240);
            proxyPortPanel.BackColor = enable ? Color.Transparent : Color.FromArgb(240, 240, 240);
            proxyPasswdPanel.BackColor = enable ? Color.Transparent : Color.FromArgb(240, 240, 240);
            proxyUserPanel.BackColor = enable ? Color.Transparent : Color.FromArgb(240, 240, 240);
        }
        /// <summary>
        /// Toggling takes effect and is persisted at once, separate from the Save button, which
        /// alone writes the address, port and credentials.
        /// </summary>
        private void Ui_UseHttp_GGCheckBoxClick(object sender, EventArgs e)
        {
            SetProxyEnable(Ui_UseHttp.Checked);
            Common.mProxySettings.UseProxy = Ui_UseHttp.Checked;
            IniConfig.WriteIniData("main", "hasProxy", Ui_UseHttp.Checked ? "1" : "0");
        }
        /// <summary>
        /// 登陆服务器
        /// </summary>
        private bool LoginServer()
        {
            // errorMsg is passed by ref so that GeneralApi can fill in the text shown on failure.
            // SetConfigData runs only after success, so a failed attempt leaves the stored account
            // as it was.
            string userName = Ui_UserText.Text;
            string passwd = Ui_PasswdText.Text;
            string errorMsg = "";
            if (GeneralApi.LoginServer(userName, passwd, ref errorMsg))
            {
                SetConfigData();
                GGLogger.AddMsg("excel addIn login successfull.....", "info");
                return true;
            }
            else
            {
                ShowMsg(errorMsg);
                return false;
            }
        }
        /// <summary>
        /// Posts the token to get a template descriptor, downloads the named file into the update
        /// directory, and unzips it only when its MD5 matches exactly, including letter case. The
        /// archive is deleted only after a successful unzip; after an MD5 mismatch the downloaded
        /// file is kept.
        /// </summary>
        private void CheckUpdateVer()
        {
            GGNetwork net = new GGNetwork();
            string url = "v2/index_excel/get_template";
            string parm = string.Format("type=2&token={0}", Common.mToken);
            string result = net.HttpPost(url, parm);
            if (!string.IsNullOrEmpty(result))
            {
                string data_json = HandleApiResult(result, url);
                if (!string.IsNullOrEmpty(data_json))
                {
                    Dictionary<string, object> data = JsonConvert.DeserializeObject<Dictionary<string, object>>(data_json);
                    string templet_id = data["templet_id"].ToString();
                    string url_addr = data["url"].ToString();
                    string filename = data["filename"].ToString();
                    string md5_code = data["md5_code"].ToString();

                    // The directory path is joined directly to the filename, so it must already
                    // end with a separator.
                    string saveFile = string.Format("{0}{1}", Common.GetUpdateDirPath(), filename);
                    if (net.DownloadFile(url_addr, saveFile))
                    {
                        if (string.Compare(Common.GetFileMd5Code(saveFile), md5_code) == 0)
                        {
                            if (Common.UnzipFile(saveFile))
                            {
                                File.Delete(saveFile);
                            }
                        }
                        else
                        {
                            GGLogger.AddMsg("updated file check md5 failed ......", "error");
                        }
                    }
                    else
                    {
                        GGLogger.AddMsg("update file failed......", "error");
                    }
                }
            }
        }
        /// <summary>
        /// Handles the network return results.
        /// </summary>
        /// <returns>The apI result.</returns>
        /// <param name="res">Res.</param>
        /// <param name="apiName">API name.</param>
        private string HandleApiResult(string res, string apiName)
        {
            // Returns the "data" value as text when "code" is 0. For example,
            // {"code":0,"data":{"url":"u"}} yields that object's JSON, which is then parsed again
            // by the caller. {"code":3,"message":"x"} shows "x" and returns "". Every other shape
            // returns "".
            Dictionary<string, object> myData = JsonConvert.DeserializeObject<Dictionary<string, object>>(res);
            if (myData.ContainsKey("code"))
            {
                int code = Convert.ToInt32(myData["code"]);
                if (code == 0)
                {
                    if (myData.ContainsKey("data"))
                    {
                        return myData["data"].ToString();
                    }
                }
                else
                {
                    if (myData.ContainsKey("message"))
                    {
                        string mess = Convert.ToString(myData["message"]);
                        ShowMsg(mess);
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Any message, including the empty one sent on visibility change, also resets the login
        /// busy state and the button text.
        /// </summary>
        private void ShowMsg(string msg)
        {
            errorLabel.Text = msg;
            isLogining = false;
            LoginButton.Text = "登录";
        }
        private void Ui_SaveProxy_Click(object sender, EventArgs e)
        {
            // With a valid address and port the settings are applied in memory, but they are
            // written to the INI only while the proxy box is checked. An invalid port returns to
            // the main panel without changing anything.
            int port = 0;
            if (!string.IsNullOrEmpty(Ui_ProxyAddress.Text) && int.TryParse(Ui_ProxyPort.Text, out port))
            {
                Common.mProxySettings.Init(Ui_ProxyAddress.Text, port, Ui_ProxyUserName.Text, Ui_ProxyPasswd.Text);

                if (Ui_UseHttp.Checked)
                {
                    IniConfig.WriteIniData("main", "hasProxy", "1");
                    IniConfig.WriteIniData("main", "ProxyAddress", Ui_ProxyAddress.Text);
                    IniConfig.WriteIniData("main", "ProxyPort", Ui_ProxyPort.Text);
                    IniConfig.WriteIniData("main", "ProxyUser", Ui_ProxyUserName.Text);
                    IniConfig.WriteIniData("main", "ProxyPasswd", Ui_ProxyPasswd.Text);
                }
            }
            mainPanel.BringToFront();
        }
        private void Ui_ProxyPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace passes; every other non-digit key is swallowed.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                e.Handled = true;
            }
        }
        //登陆成功将数据保存到配置文件
        private void SetConfigData()
        {
            // The account name comes from Common.mLoginInfo as filled in by the login call, not
            // from the text box.
            IniConfig.WriteIniData("main", "accountName", Common.mLoginInfo.AccountName);

            if (remenberCheckBox.Checked)
            {
                IniConfig.WriteIniData("main", "passwd", Common.EncryptString(Common.mLoginInfo.Password));
                IniConfig.WriteIniData("main", "remenber", "1");
            }
            else
            {
                IniConfig.WriteIniData("main", "remenber", "0");
                // Clearing the stored password when the box is unchecked means the next Init has
                // nothing to restore.
                IniConfig.WriteIniData("main", "passwd", null);
            }
        }
        private void LoginForm_Visible(object sender, EventArgs e)
        {
            // VisibleChanged fires on both show and hide, so any old error and busy state are
            // cleared each time.
            ShowMsg("");
        }
        //处理websocket连接
        private void SetInfoTips(object Status)
        {
            // Runs on mExcelContext's thread. On a successful connection it pauses 300 ms,
            // unsubscribes, and sets DialogResult, which closes a modal dialog with OK. An expired
            // league or a kick also clears the token, while a parse error keeps it. Other statuses
            // fall to default and keep the subscription so later statuses still arrive.
            switch ((ConnectStatus)Status)
            {
                case ConnectStatus.ConnectSuccessful:
                    Thread.Sleep(300);
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    DialogResult = DialogResult.OK;
                    break;
                case ConnectStatus.LeagueExpired:
                    Common.mToken = "";
                    ShowMsg("抱歉，您没有使用权限！");
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    break;
                case ConnectStatus.ConnectJsonParsingError:
                    ShowMsg("抱歉，出现解析错误，请尝试重新登录！");
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    break;
                case ConnectStatus.UserKicked:
                    Common.mToken = "";
                    Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
                    ShowMsg("抱歉，您被踢出了！");
                    break;
                default:
                    break;
            }
        }
        private void OnHandleWebsocketStatus(object sender, WebsocketConnectEventArgs e)
        {
            // Send is synchronous: the socket's thread waits until SetInfoTips has finished, and
            // the boxed status is cast back to ConnectStatus there.
            Common.mExcelContext.Send(SetInfoTips, e.Status);
        }
        private void LoginForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Enter pressed in any child control reaches the form; the null
            // args are never read by the click handler.
            if (e.KeyCode == Keys.Enter)
            {
                LoginButton_Click(LoginButton, null);
            }
        }
        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void forgetPassed_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://loginuser.example/html/forgetPassword.html");
        }
        private void displayPwBtn_Click(object sender, EventArgs e)
        {
            btnCheck = !btnCheck;
            if (btnCheck)
            {
                displayPwBtn.BackgroundImage = Properties.Resources.showps;
                // '\0' turns masking off and shows plain text; '●' restores the designer's mask.
                Ui_PasswdText.PasswordChar = '\0';
            }
            else
            {
                displayPwBtn.BackgroundImage = Properties.Resources.hideps;
                Ui_PasswdText.PasswordChar = '●';
            }
        }
        private void backBtn_Click(object sender, EventArgs e)
        {
            mainPanel.BringToFront();
        }
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            mainPanel.BringToFront();
        }

        private void pictureBox3_MouseMove(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                // The window shifts by the cursor's distance from the grab point. For example,
                // grabbing at (10,5) and moving to (30,8) moves the form by (20,3), which brings
                // the cursor back over the grab point.
                Location = new Point(Location.X + e.X - mPoint.X, Location.Y + e.Y - mPoint.Y);
            }
        }

        private void pictureBox3_MouseDown(object sender, MouseEventArgs e)
        {
            mPoint = new Point(e.X, e.Y);
        }

        private void LoginForm_Paint(object sender, PaintEventArgs e)
        {
            // With FormBorderStyle None there is no frame, so a one-pixel line in the
            // divider-panel grey is drawn around the client area.
            ControlPaint.DrawBorder(e.Graphics,this.ClientRectangle,Color.FromArgb(204, 211, 218),ButtonBorderStyle.Solid);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A form closed before the socket reported leaves no handler behind.
            if (disposing && Common.mWebSocket != null)
            {
                Common.mWebSocket.WebsocketStatusEvent -= OnHandleWebsocketStatus;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both panels at the same spot and adds closeBtn first, so it sits above the header
        /// picture in z-order. The proxy wrappers start greyed, and Init later sets them from the
        /// stored hasProxy flag.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            this.LoginButton = new Button();
            this.Ui_MsgLabel = new Label();
            this.showProxyBtn = new Button();
            this.Ui_SaveProxy = new Button();
            this.mainPanel = new Panel();
            this.errorLabel = new Label();
            this.displayPwBtn = new Button();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.label7 = new Label();
            this.forgetPassed = new Button();
            this.closeBtn = new Button();
            this.proxyPanel = new Panel();
            this.proxyPortPanel = new Panel();
            this.proxyUserPanel = new Panel();
            this.proxyAddressPanel = new Panel();
            this.backBtn = new Button();
            this.panel8 = new Panel();
            this.panel7 = new Panel();
            this.panel6 = new Panel();
            this.panel5 = new Panel();
            this.cancelBtn = new Button();
            this.proxyPasswdPanel = new Panel();
            this.pictureBox3 = new PictureBox();
            this.remenberCheckBox = new GGUserForm.GGCheckBox();
            this.Ui_PasswdText = new GGUserForm.GGTextBox();
            this.Ui_UserText = new GGUserForm.GGTextBox();
            this.Ui_ProxyPort = new GGUserForm.GGTextBox();
            this.Ui_ProxyUserName = new GGUserForm.GGTextBox();
            this.Ui_ProxyAddress = new GGUserForm.GGTextBox();
            this.Ui_UseHttp = new GGUserForm.GGCheckBox();
            this.Ui_ProxyPasswd = new GGUserForm.GGTextBox();
            this.mainPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.proxyPanel.SuspendLayout();
            this.proxyPortPanel.SuspendLayout();
            this.proxyUserPanel.SuspendLayout();
            this.proxyAddressPanel.SuspendLayout();
            this.proxyPasswdPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // LoginButton
            // 
            this.LoginButton.BackColor = Color.FromArgb(9, 109, 217);
            this.LoginButton.Cursor = Cursors.Hand;
            this.LoginButton.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.LoginButton.FlatAppearance.BorderSize = 0;
            this.LoginButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(9, 109, 217);
            this.LoginButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(9, 109, 217);
            this.LoginButton.FlatStyle = FlatStyle.Flat;
            this.LoginButton.Font = new Font("黑体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.LoginButton.ForeColor = Color.White;
            this.LoginButton.Location = new Point(92, 224);
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Size = new Size(314, 44);
            this.LoginButton.TabIndex = 4;
            this.LoginButton.Text = "登录";
            this.LoginButton.UseVisualStyleBackColor = false;
            this.LoginButton.Click += new EventHandler(this.LoginButton_Click);
            // 
            // Ui_MsgLabel
            // 
            this.Ui_MsgLabel.AutoSize = true;
            this.Ui_MsgLabel.Location = new Point(1, 209);
            this.Ui_MsgLabel.MaximumSize = new Size(240, 20);
            this.Ui_MsgLabel.MinimumSize = new Size(240, 20);
            this.Ui_MsgLabel.Name = "Ui_MsgLabel";
            this.Ui_MsgLabel.Size = new Size(240, 20);
            this.Ui_MsgLabel.TabIndex = 5;
            this.Ui_MsgLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // showProxyBtn
            // 
            this.showProxyBtn.BackColor = Color.Transparent;
            this.showProxyBtn.Cursor = Cursors.Hand;
            this.showProxyBtn.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.showProxyBtn.FlatAppearance.BorderSize = 0;
            this.showProxyBtn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.showProxyBtn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.showProxyBtn.FlatStyle = FlatStyle.Flat;
            this.showProxyBtn.Font = new Font("宋体", 10F);
            this.showProxyBtn.ForeColor = Color.FromArgb(9, 109, 217);
            this.showProxyBtn.Location = new Point(315, 271);
            this.showProxyBtn.Name = "showProxyBtn";
            this.showProxyBtn.Size = new Size(112, 34);
            this.showProxyBtn.TabIndex = 6;
            this.showProxyBtn.TabStop = false;
            this.showProxyBtn.Text = "代理设置>";
            this.showProxyBtn.UseVisualStyleBackColor = false;
            this.showProxyBtn.Click += new EventHandler(this.ShowProxyBtn_Click);
            // 
            // Ui_SaveProxy
            // 
            this.Ui_SaveProxy.BackColor = Color.FromArgb(9, 109, 217);
            this.Ui_SaveProxy.Cursor = Cursors.Hand;
            this.Ui_SaveProxy.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.Ui_SaveProxy.FlatAppearance.BorderSize = 0;
            this.Ui_SaveProxy.FlatAppearance.MouseDownBackColor = Color.FromArgb(9, 109, 217);
            this.Ui_SaveProxy.FlatAppearance.MouseOverBackColor = Color.FromArgb(9, 109, 217);
            this.Ui_SaveProxy.FlatStyle = FlatStyle.Flat;
            this.Ui_SaveProxy.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Ui_SaveProxy.ForeColor = Color.White;
            this.Ui_SaveProxy.Location = new Point(257, 267);
            this.Ui_SaveProxy.Name = "Ui_SaveProxy";
            this.Ui_SaveProxy.Size = new Size(75, 30);
            this.Ui_SaveProxy.TabIndex = 13;
            this.Ui_SaveProxy.Text = "保存";
            this.Ui_SaveProxy.UseVisualStyleBackColor = false;
            this.Ui_SaveProxy.Click += new EventHandler(this.Ui_SaveProxy_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.errorLabel);
            this.mainPanel.Controls.Add(this.remenberCheckBox);
            this.mainPanel.Controls.Add(this.displayPwBtn);
            this.mainPanel.Controls.Add(this.pictureBox2);
            this.mainPanel.Controls.Add(this.pictureBox1);
            this.mainPanel.Controls.Add(this.panel4);
            this.mainPanel.Controls.Add(this.panel3);
            this.mainPanel.Controls.Add(this.label7);
            this.mainPanel.Controls.Add(this.forgetPassed);
            this.mainPanel.Controls.Add(this.Ui_PasswdText);
            this.mainPanel.Controls.Add(this.Ui_UserText);
            this.mainPanel.Controls.Add(this.LoginButton);
            this.mainPanel.Controls.Add(this.Ui_MsgLabel);
            this.mainPanel.Controls.Add(this.showProxyBtn);
            this.mainPanel.Location = new Point(1, 80);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(488, 308);
            this.mainPanel.TabIndex = 15;
            // 
            // errorLabel
            // 
            this.errorLabel.BackColor = Color.Transparent;
            this.errorLabel.Font = new Font("宋体", 10F);
            this.errorLabel.ForeColor = Color.FromArgb(217, 26, 58);
            this.errorLabel.Location = new Point(96, 277);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new Size(236, 23);
            this.errorLabel.TabIndex = 18;
            this.errorLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // displayPwBtn
            // 
            this.displayPwBtn.BackColor = Color.Transparent;
            this.displayPwBtn.BackgroundImage = Properties.Resources.hideps;
            this.displayPwBtn.BackgroundImageLayout = ImageLayout.None;
            this.displayPwBtn.Cursor = Cursors.Hand;
            this.displayPwBtn.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.displayPwBtn.FlatAppearance.BorderSize = 0;
            this.displayPwBtn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.displayPwBtn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.displayPwBtn.FlatStyle = FlatStyle.Flat;
            this.displayPwBtn.Location = new Point(376, 138);
            this.displayPwBtn.Name = "displayPwBtn";
            this.displayPwBtn.Size = new Size(18, 13);
            this.displayPwBtn.TabIndex = 16;
            this.displayPwBtn.UseVisualStyleBackColor = false;
            this.displayPwBtn.Click += new EventHandler(this.displayPwBtn_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.BackgroundImage = Properties.Resources.account;
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox2.Location = new Point(92, 75);
            this.pictureBox2.Margin = new Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(14, 18);
            this.pictureBox2.TabIndex = 15;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImage = Properties.Resources.passwd;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(92, 133);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(14, 18);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.FromArgb(204, 211, 218);
            this.panel4.Location = new Point(92, 103);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(314, 1);
            this.panel4.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(204, 211, 218);
            this.panel3.Location = new Point(92, 162);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(314, 1);
            this.panel3.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("宋体", 14F, FontStyle.Bold);
            this.label7.Location = new Point(205, 24);
            this.label7.Name = "label7";
            this.label7.Size = new Size(89, 19);
            this.label7.TabIndex = 12;
            this.label7.Text = "用户登录";
            // 
            // forgetPassed
            // 
            this.forgetPassed.Cursor = Cursors.Hand;
            this.forgetPassed.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.forgetPassed.FlatAppearance.BorderSize = 0;
            this.forgetPassed.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.forgetPassed.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.forgetPassed.FlatStyle = FlatStyle.Flat;
            this.forgetPassed.Font = new Font("宋体", 10F);
            this.forgetPassed.ForeColor = Color.FromArgb(9, 109, 217);
            this.forgetPassed.Location = new Point(297, 167);
            this.forgetPassed.Name = "forgetPassed";
            this.forgetPassed.Size = new Size(146, 33);
            this.forgetPassed.TabIndex = 11;
            this.forgetPassed.Text = "忘记密码";
            this.forgetPassed.UseVisualStyleBackColor = true;
            this.forgetPassed.Click += new EventHandler(this.forgetPassed_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = Color.Transparent;
            this.closeBtn.BackgroundImage = Properties.Resources.close;
            this.closeBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.closeBtn.Cursor = Cursors.Hand;
            this.closeBtn.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.closeBtn.FlatAppearance.BorderSize = 0;
            this.closeBtn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.closeBtn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.closeBtn.FlatStyle = FlatStyle.Flat;
            this.closeBtn.Location = new Point(462, 12);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new Size(16, 16);
            this.closeBtn.TabIndex = 14;
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // proxyPanel
            // 
            this.proxyPanel.Controls.Add(this.proxyPortPanel);
            this.proxyPanel.Controls.Add(this.proxyUserPanel);
            this.proxyPanel.Controls.Add(this.proxyAddressPanel);
            this.proxyPanel.Controls.Add(this.backBtn);
            this.proxyPanel.Controls.Add(this.panel8);
            this.proxyPanel.Controls.Add(this.panel7);
            this.proxyPanel.Controls.Add(this.panel6);
            this.proxyPanel.Controls.Add(this.panel5);
            this.proxyPanel.Controls.Add(this.Ui_UseHttp);
            this.proxyPanel.Controls.Add(this.cancelBtn);
            this.proxyPanel.Controls.Add(this.Ui_SaveProxy);
            this.proxyPanel.Controls.Add(this.proxyPasswdPanel);
            this.proxyPanel.Font = new Font("新宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.proxyPanel.Location = new Point(1, 80);
            this.proxyPanel.Name = "proxyPanel";
            this.proxyPanel.Size = new Size(488, 308);
            this.proxyPanel.TabIndex = 16;
            // 
            // proxyPortPanel
            // 
            this.proxyPortPanel.BackColor = Color.FromArgb(240, 240, 240);
            this.proxyPortPanel.Controls.Add(this.Ui_ProxyPort);
            this.proxyPortPanel.Location = new Point(94, 123);
            this.proxyPortPanel.Name = "proxyPortPanel";
            this.proxyPortPanel.Size = new Size(314, 30);
            this.proxyPortPanel.TabIndex = 20;
            // 
            // proxyUserPanel
            // 
            this.proxyUserPanel.BackColor = Color.FromArgb(240, 240, 240);
            this.proxyUserPanel.Controls.Add(this.Ui_ProxyUserName);
            this.proxyUserPanel.Location = new Point(94, 170);
            this.proxyUserPanel.Name = "proxyUserPanel";
            this.proxyUserPanel.Size = new Size(314, 30);
            this.proxyUserPanel.TabIndex = 20;
            // 
            // proxyAddressPanel
            // 
            this.proxyAddressPanel.BackColor = Color.FromArgb(240, 240, 240);
            this.proxyAddressPanel.Controls.Add(this.Ui_ProxyAddress);
            this.proxyAddressPanel.Location = new Point(94, 74);
            this.proxyAddressPanel.Name = "proxyAddressPanel";
            this.proxyAddressPanel.Size = new Size(314, 30);
            this.proxyAddressPanel.TabIndex = 19;
            // 
            // backBtn
            // 
            this.backBtn.BackColor = Color.Transparent;
            this.backBtn.Cursor = Cursors.Hand;
            this.backBtn.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.backBtn.FlatAppearance.BorderSize = 0;
            this.backBtn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.backBtn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.backBtn.FlatStyle = FlatStyle.Flat;
            this.backBtn.Font = new Font("宋体", 10F);
            this.backBtn.ForeColor = Color.FromArgb(9, 109, 217);
            this.backBtn.Location = new Point(12, 3);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new Size(76, 40);
            this.backBtn.TabIndex = 18;
            this.backBtn.Text = "< 返回";
            this.backBtn.UseVisualStyleBackColor = false;
            this.backBtn.Click += new EventHandler(this.backBtn_Click);
            // 
            // panel8
            // 
            this.panel8.BackColor = Color.FromArgb(204, 211, 218);
            this.panel8.Location = new Point(94, 253);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(314, 1);
            this.panel8.TabIndex = 18;
            // 
            // panel7
            // 
            this.panel7.BackColor = Color.FromArgb(204, 211, 218);
            this.panel7.Location = new Point(94, 202);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(314, 1);
            this.panel7.TabIndex = 18;
            // 
            // panel6
            // 
            this.panel6.BackColor = Color.FromArgb(204, 211, 218);
            this.panel6.Location = new Point(94, 155);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(314, 1);
            this.panel6.TabIndex = 18;
            // 
            // panel5
            // 
            this.panel5.BackColor = Color.FromArgb(204, 211, 218);
            this.panel5.Location = new Point(94, 106);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(314, 1);
            this.panel5.TabIndex = 18;
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = Color.White;
            this.cancelBtn.Cursor = Cursors.Hand;
            this.cancelBtn.FlatAppearance.BorderColor = Color.FromArgb(205, 205, 205);
            this.cancelBtn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.cancelBtn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.cancelBtn.FlatStyle = FlatStyle.Flat;
            this.cancelBtn.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cancelBtn.ForeColor = Color.FromArgb(51, 51, 51);
            this.cancelBtn.Location = new Point(162, 267);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new Size(75, 30);
            this.cancelBtn.TabIndex = 13;
            this.cancelBtn.Text = "取消";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new EventHandler(this.cancelBtn_Click);
            // 
            // proxyPasswdPanel
            // 
            this.proxyPasswdPanel.BackColor = Color.FromArgb(240, 240, 240);
            this.proxyPasswdPanel.Controls.Add(this.Ui_ProxyPasswd);
            this.proxyPasswdPanel.Location = new Point(94, 221);
            this.proxyPasswdPanel.Name = "proxyPasswdPanel";
            this.proxyPasswdPanel.Size = new Size(314, 30);
            this.proxyPasswdPanel.TabIndex = 20;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.Transparent;
            this.pictureBox3.BackgroundImage = Properties.Resources.loginbg;
            this.pictureBox3.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox3.Location = new Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(490, 80);
            this.pictureBox3.TabIndex = 17;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.MouseDown += new MouseEventHandler(this.pictureBox3_MouseDown);
            this.pictureBox3.MouseMove += new MouseEventHandler(this.pictureBox3_MouseMove);
            // 
            // remenberCheckBox
            // 
            this.remenberCheckBox.CheckBoxText = "记住密码 ";
            this.remenberCheckBox.Checked = false;
            this.remenberCheckBox.CheckedImage = ((Image)(resources.GetObject("remenberCheckBox.CheckedImage")));
            this.remenberCheckBox.Cursor = Cursors.Hand;
            this.remenberCheckBox.Font = new Font("宋体", 10F);
            this.remenberCheckBox.ForeColor = Color.FromArgb(93, 102, 114);
            this.remenberCheckBox.Location = new Point(92, 171);
            this.remenberCheckBox.Name = "remenberCheckBox";
            this.remenberCheckBox.NormalImage = ((Image)(resources.GetObject("remenberCheckBox.NormalImage")));
            this.remenberCheckBox.Size = new Size(181, 23);
            this.remenberCheckBox.TabIndex = 17;
            // 
            // Ui_PasswdText
            // 
            this.Ui_PasswdText.BorderStyle = BorderStyle.None;
            this.Ui_PasswdText.Font = new Font("宋体", 11F);
            this.Ui_PasswdText.ForeColor = Color.FromArgb(71, 67, 50);
            this.Ui_PasswdText.Location = new Point(123, 133);
            this.Ui_PasswdText.MaximumSize = new Size(111111, 21);
            this.Ui_PasswdText.MinimumSize = new Size(0, 21);
            this.Ui_PasswdText.Name = "Ui_PasswdText";
            this.Ui_PasswdText.PasswordChar = '●';
            this.Ui_PasswdText.PlaceHolderStr = "BriroTor密码";
            this.Ui_PasswdText.Size = new Size(245, 17);
            this.Ui_PasswdText.TabIndex = 22;
            // 
            // Ui_UserText
            // 
            this.Ui_UserText.BorderStyle = BorderStyle.None;
            this.Ui_UserText.Font = new Font("宋体", 11F);
            this.Ui_UserText.ForeColor = Color.FromArgb(71, 67, 50);
            this.Ui_UserText.Location = new Point(123, 77);
            this.Ui_UserText.MaximumSize = new Size(111111, 21);
            this.Ui_UserText.MinimumSize = new Size(0, 21);
            this.Ui_UserText.Name = "Ui_UserText";
            this.Ui_UserText.PlaceHolderStr = "BriroTor账号";
            this.Ui_UserText.Size = new Size(271, 17);
            this.Ui_UserText.TabIndex = 21;
            // 
            // Ui_ProxyPort
            // 
            this.Ui_ProxyPort.BorderStyle = BorderStyle.None;
            this.Ui_ProxyPort.Font = new Font("宋体", 11F);
            this.Ui_ProxyPort.ForeColor = Color.FromArgb(71, 67, 50);
            this.Ui_ProxyPort.Location = new Point(3, 5);
            this.Ui_ProxyPort.MaximumSize = new Size(111111, 21);
            this.Ui_ProxyPort.MinimumSize = new Size(0, 21);
            this.Ui_ProxyPort.Name = "Ui_ProxyPort";
            this.Ui_ProxyPort.PlaceHolderStr = "代理端口";
            this.Ui_ProxyPort.Size = new Size(308, 17);
            this.Ui_ProxyPort.TabIndex = 17;
            // 
            // Ui_ProxyUserName
            // 
            this.Ui_ProxyUserName.BorderStyle = BorderStyle.None;
            this.Ui_ProxyUserName.Font = new Font("宋体", 11F);
            this.Ui_ProxyUserName.ForeColor = Color.FromArgb(71, 67, 50);
            this.Ui_ProxyUserName.Location = new Point(3, 5);
            this.Ui_ProxyUserName.MaximumSize = new Size(111111, 21);
            this.Ui_ProxyUserName.MinimumSize = new Size(0, 21);
            this.Ui_ProxyUserName.Name = "Ui_ProxyUserName";
            this.Ui_ProxyUserName.PlaceHolderStr = "代理账户";
            this.Ui_ProxyUserName.Size = new Size(308, 17);
            this.Ui_ProxyUserName.TabIndex = 17;
            // 
            // Ui_ProxyAddress
            // 
            this.Ui_ProxyAddress.BorderStyle = BorderStyle.None;
            this.Ui_ProxyAddress.Font = new Font("宋体", 11F);
            this.Ui_ProxyAddress.ForeColor = Color.FromArgb(71, 67, 50);
            this.Ui_ProxyAddress.Location = new Point(3, 6);
            this.Ui_ProxyAddress.Name = "Ui_ProxyAddress";
            this.Ui_ProxyAddress.PlaceHolderStr = "地址代理";
            this.Ui_ProxyAddress.Size = new Size(308, 17);
            this.Ui_ProxyAddress.TabIndex = 17;
            // 
            // Ui_UseHttp
            // 
            this.Ui_UseHttp.CheckBoxText = " 使用HTTP代理";
            this.Ui_UseHttp.Checked = false;
            this.Ui_UseHttp.CheckedImage = ((Image)(resources.GetObject("Ui_UseHttp.CheckedImage")));
            this.Ui_UseHttp.Cursor = Cursors.Hand;
            this.Ui_UseHttp.Font = new Font("宋体", 10F);
            this.Ui_UseHttp.ForeColor = Color.FromArgb(93, 102, 114);
            this.Ui_UseHttp.Location = new Point(94, 36);
            this.Ui_UseHttp.Name = "Ui_UseHttp";
            this.Ui_UseHttp.NormalImage = ((Image)(resources.GetObject("Ui_UseHttp.NormalImage")));
            this.Ui_UseHttp.Size = new Size(147, 24);
            this.Ui_UseHttp.TabIndex = 17;
            this.Ui_UseHttp.GGCheckBoxClick += new EventHandler(this.Ui_UseHttp_GGCheckBoxClick);
            // 
            // Ui_ProxyPasswd
            // 
            this.Ui_ProxyPasswd.BorderStyle = BorderStyle.None;
            this.Ui_ProxyPasswd.Font = new Font("宋体", 11F);
            this.Ui_ProxyPasswd.ForeColor = Color.FromArgb(71, 67, 50);
            this.Ui_ProxyPasswd.Location = new Point(3, 4);
            this.Ui_ProxyPasswd.MaximumSize = new Size(111111, 21);
            this.Ui_ProxyPasswd.MinimumSize = new Size(0, 21);
            this.Ui_ProxyPasswd.Name = "Ui_ProxyPasswd";
            this.Ui_ProxyPasswd.PlaceHolderStr = "代理密码";
            this.Ui_ProxyPasswd.Size = new Size(308, 17);
            this.Ui_ProxyPasswd.TabIndex = 17;
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(490, 389);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.proxyPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "登录";
            this.TopMost = true;
            this.VisibleChanged += new EventHandler(this.LoginForm_Visible);
            this.Paint += new PaintEventHandler(this.LoginForm_Paint);
            this.KeyUp += new KeyEventHandler(this.LoginForm_KeyUp);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.proxyPanel.ResumeLayout(false);
            this.proxyPortPanel.ResumeLayout(false);
            this.proxyPortPanel.PerformLayout();
            this.proxyUserPanel.ResumeLayout(false);
            this.proxyUserPanel.PerformLayout();
            this.proxyAddressPanel.ResumeLayout(false);
            this.proxyAddressPanel.PerformLayout();
            this.proxyPasswdPanel.ResumeLayout(false);
            this.proxyPasswdPanel.PerformLayout();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
