/*
 * A Windows Forms dialog that runs an export on a worker thread and shows progress, results or a
 * save prompt. Loading shows the result panel. The start button switches to the progress panel and
 * launches RunExport on a new thread. Failures, whether at start-up or on the worker, are wrapped
 * in a ProjectLineSite and passed to the UI thread through NotifyCompleted and Control.Invoke. The
 * field b is state shared by the loader, the worker and the save handler, and the folder box
 * writes its text into static MethodManagerLineSite state.
 */
using System;
using System.Windows.Forms;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// エクスポート ダイアログです。
    /// </summary>
    internal sealed partial class StreamTableLineSite : Form
    {
        /// <summary>
        /// Null until StartButton_Click creates it; CloseButton_Click checks for null before
        /// testing IsAlive.
        /// </summary>
        private System.Threading.Thread exportThread;
        /// <summary>
        /// Must be set before the form is shown: ShowResultPanel, RunExport and SaveButton_Click
        /// all read it, and a null here would only surface as an exception swallowed or reported by
        /// their catch blocks.
        /// </summary>
        public ComponentCollectionLineSite b;
        private PackageInfoLineSite secondaryCallback;
        /// <summary>
        /// NotifyCompleted hands this delegate to Control.Invoke, so it runs on the UI thread with
        /// the argument array built there.
        /// </summary>
        private PackageInfoLineSite completedCallback;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.Label headerLabel;
        private System.Windows.Forms.Label completedLabel;
        private System.Windows.Forms.Label failedLabel;
        private System.Windows.Forms.Panel resultPanel;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Panel progressPanel;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label folderLabel;
        private System.Windows.Forms.TextBox folderTextBox;

        /// <summary>
        /// StreamTableLineSite クラスの新規インスタンスを初期化します。
        /// </summary>
        public StreamTableLineSite()
        {
            // Creates every control and wires the handlers; it must run before anything else,
            // because each handler reads these fields.
            InitializeComponent();
        }

        /// <summary>
        /// startButton_Click.
        /// </summary>
        /// <param name="sender">発生源.</param>
        /// <param name="e">イベント</param>
        private void StartButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets the button and folder-box visibility for the running state before the
                // worker starts.
                saveButton.Visible = ImageEventArgsLineSite.DisposeTreeNode(7452) != 0;
                startButton.Visible = ImageEventArgsLineSite.DisposeTreeNode(7456) != 0;
                folderLabel.Visible = folderTextBox.Visible = ImageEventArgsLineSite.DisposeTreeNode(7460) != 0;
                closeButton.Text = PartitionLayoutLineSite.captionCount;

                // The panel is switched on the UI thread first, so the progress message shows
                // before the worker can report anything.
                ShowProgressPanel();
                exportThread = new System.Threading.Thread(new System.Threading.ThreadStart(RunExport));
                exportThread.Start();
            }
            catch (Exception ex)
            {
                // A start-up failure goes down the same reporting path as a worker failure, with a
                // null sender.
                NotifyCompleted(null, new ProjectLineSite(ImageEventArgsLineSite.DisposeTreeNode(7464) != 0, ex));
            }
        }

        /// <summary>
        /// エクスポート処理（別スレッド）.
        /// </summary>
        private void RunExport()
        {
            try
            {
                // Runs on the worker thread; no control is touched here directly, and errors reach
                // the UI only through NotifyCompleted.
                MethodManagerLineSite.DisposeTreeNode(b.DisposeTreeNode);
            }
            catch (Exception ex)
            {
                NotifyCompleted(null, new ProjectLineSite(ImageEventArgsLineSite.DisposeTreeNode(7468) != 0, ex));
            }
        }

        /// <summary>
        /// 処理結果を UI スレッドへ通知します.
        /// </summary>
        /// <param name="sender">発生源.</param>
        /// <param name="result">結果</param>
        private void NotifyCompleted(object sender, ProjectLineSite result)
        {
            try
            {
                // Control.Invoke blocks the worker until the callback has run on the UI thread;
                // any failure, such as a handle already destroyed after closing, is silently
                // dropped.
                object[] args = ComponentManagerLineSite.DisposeTreeNode(ImageEventArgsLineSite.DisposeTreeNode(7472));
                args[ImageEventArgsLineSite.DisposeTreeNode(7476)] = result;
                Invoke(completedCallback, args);
            }
            catch { }
        }

        /// <summary>
        /// 処理結果を表示します.
        /// </summary>
        /// <param name="sender">発生源.</param>
        /// <param name="result">結果</param>
        private void ShowResult(object sender, ProjectLineSite result)
        {
            try
            {
                // Success only relabels the close button and message; failure shows the
                // exception's Message and resets the start button's visibility and caption.
                if (result.DisposeTreeNode)
                {
                    closeButton.Text = PartitionLayoutLineSite.childUrl;
                    messageLabel.Text = PartitionLayoutLineSite.version;
                }
                else
                {
                    messageLabel.Text = result.DisposeTreeNode.Message;
                    startButton.Visible = ImageEventArgsLineSite.DisposeTreeNode(7480) != 0;
                    startButton.Text = PartitionLayoutLineSite.lastId;
                }
            }
            catch { }
        }

        /// <summary>
        /// StreamTableLineSite_Load.
        /// </summary>
        /// <param name="sender">発生源.</param>
        /// <param name="e">イベント</param>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // ChangeAspect runs before the panel switch, so the dialog first appears with the
                // result panel shown and docked.
                ChangeAspect();
                ShowResultPanel();
            }
            catch { }
        }

        /// <summary>
        /// 結果パネル表示.
        /// </summary>
        private void ShowResultPanel()
        {
            try
            {
                // Mirror of ShowProgressPanel: each switches which of the two panels is visible
                // and docked, so only one fills the area at a time.
                progressPanel.Visible = ImageEventArgsLineSite.DisposeTreeNode(7488) != 0;
                resultPanel.Visible = ImageEventArgsLineSite.DisposeTreeNode(7492) != 0;
                resultPanel.Dock = (System.Windows.Forms.DockStyle)ImageEventArgsLineSite.DisposeTreeNode(7496);
                errorLabel.Text = b.q;
                completedLabel.Text = string.Format(PartitionLayoutLineSite.childCategory, MethodManagerLineSite.a_);
                failedLabel.Text = string.Format(PartitionLayoutLineSite.wrapper, MethodManagerLineSite.a_);
            }
            catch { }
        }

        /// <summary>
        /// 進行状況パネル表示.
        /// </summary>
        private void ShowProgressPanel()
        {
            try
            {
                resultPanel.Visible = ImageEventArgsLineSite.DisposeTreeNode(7500) != 0;
                progressPanel.Visible = ImageEventArgsLineSite.DisposeTreeNode(7504) != 0;
                progressPanel.Dock = (System.Windows.Forms.DockStyle)ImageEventArgsLineSite.DisposeTreeNode(7508);
                messageLabel.Text = PartitionLayoutLineSite.reasonID;
            }
            catch { }
        }

        /// <summary>
        /// 保存ボタンをクリックした時.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">イベント.</param>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The using declaration disposes the dialog when the method exits, including when
                // the catch path is taken.
                using var dialog = new SaveFileDialog();
                dialog.Title = PartitionLayoutLineSite.nextNames;
                dialog.DefaultExt = PartitionLayoutLineSite.generatorDisposed;
                dialog.Filter = PartitionLayoutLineSite.addressCache;

                // いつもの位置が指定されていれば、あらかじめ設定しておく
                if (this.b.r != null)
                {
                    // The null check comes first, so a null b.r skips the Length test instead of
                    // throwing; only a long enough string becomes the initial directory.
                    if (this.b.r.Length > ImageEventArgsLineSite.DisposeTreeNode(7512))
                    {
                        dialog.InitialDirectory = this.b.r;
                    }
                }

                // ファイル名（のようなもの）が指定されていれば、あらかじめ設定しておく
                if (this.b.s != null)
                {
                    if (this.b.s.Length > ImageEventArgsLineSite.DisposeTreeNode(7516))
                    {
                        dialog.FileName = this.b.s;
                    }
                }

                // The dialog result is cast to int and compared with a looked-up value; on a match
                // the data in b is written to the chosen file and the form closes.
                if ((int)dialog.ShowDialog() == ImageEventArgsLineSite.DisposeTreeNode(7520))
                {
                    MethodManagerLineSite.DisposeTreeNode(this.b.DisposeTreeNode, dialog.FileName);
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure while choosing or writing the file is reported in a message box
                // built from the exception's Message, and the form stays open.
                MessageBox.Show(
                    string.Format(PartitionLayoutLineSite.idInstance, ex.Message),
                    string.Format(PartitionLayoutLineSite.handlerHandle, MethodManagerLineSite.DisposeTreeNode),
                    (MessageBoxButtons)ImageEventArgsLineSite.DisposeTreeNode(7524),
                    (MessageBoxIcon)ImageEventArgsLineSite.DisposeTreeNode(7528)
                );
            }
        }

        /// <summary>
        /// closeButton_Click.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The thread may never have been started, or may have ended already; Abort is
                // called only while it is still alive.
                if (this.exportThread != null)
                {
                    if (this.exportThread.IsAlive)
                    {
                        this.exportThread.Abort();
                    }
                }

                Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// folderTextBox_TextChanged.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void FolderTextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, so the static value always mirrors the box's current
            // text; it is shared static state, not per-form.
            MethodManagerLineSite.b_ = folderTextBox.Text;
        }

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called from Dispose(); finalizer calls
            // skip them but still reach the base class.
            if (disposing)
            {
                // components stays null unless something assigns it, and InitializeComponent here
                // doesn't, so the check keeps Dispose from throwing.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            startButton = new System.Windows.Forms.Button();
            closeButton = new System.Windows.Forms.Button();
            saveButton = new System.Windows.Forms.Button();
            buttonPanel = new System.Windows.Forms.Panel();
            folderTextBox = new System.Windows.Forms.TextBox();
            folderLabel = new System.Windows.Forms.Label();
            headerPanel = new System.Windows.Forms.Panel();
            headerLabel = new System.Windows.Forms.Label();
            completedLabel = new System.Windows.Forms.Label();
            failedLabel = new System.Windows.Forms.Label();
            resultPanel = new System.Windows.Forms.Panel();
            errorLabel = new System.Windows.Forms.Label();
            progressPanel = new System.Windows.Forms.Panel();
            messageLabel = new System.Windows.Forms.Label();
            buttonPanel.SuspendLayout();
            headerPanel.SuspendLayout();
            resultPanel.SuspendLayout();
            progressPanel.SuspendLayout();
            SuspendLayout();
            // 
            // startButton
            // 
            startButton.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(7532);
            startButton.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7536), ImageEventArgsLineSite.DisposeTreeNode(7540));
            startButton.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7544), ImageEventArgsLineSite.DisposeTreeNode(7548), ImageEventArgsLineSite.DisposeTreeNode(7552), ImageEventArgsLineSite.DisposeTreeNode(7556));
            startButton.Name = AddinTokenLineSite.DisposeTreeNode(9714);
            startButton.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7560), ImageEventArgsLineSite.DisposeTreeNode(7564));
            startButton.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7568);
            startButton.Text = AddinTokenLineSite.DisposeTreeNode(9729);
            startButton.UseVisualStyleBackColor = ImageEventArgsLineSite.DisposeTreeNode(7572) != 0;
            startButton.Click += new System.EventHandler(StartButton_Click);
            // 
            // closeButton
            // 
            closeButton.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(7576);
            closeButton.DialogResult = (System.Windows.Forms.DialogResult)ImageEventArgsLineSite.DisposeTreeNode(7580);
            closeButton.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7584), ImageEventArgsLineSite.DisposeTreeNode(7588));
            closeButton.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7592), ImageEventArgsLineSite.DisposeTreeNode(7596), ImageEventArgsLineSite.DisposeTreeNode(7600), ImageEventArgsLineSite.DisposeTreeNode(7604));
            closeButton.Name = AddinTokenLineSite.DisposeTreeNode(9764);
            closeButton.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7608), ImageEventArgsLineSite.DisposeTreeNode(7612));
            closeButton.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7616);
            closeButton.Text = AddinTokenLineSite.DisposeTreeNode(9787);
            closeButton.UseVisualStyleBackColor = ImageEventArgsLineSite.DisposeTreeNode(7620) != 0;
            closeButton.Click += new System.EventHandler(CloseButton_Click);
            // 
            // saveButton
            // 
            saveButton.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(7624);
            saveButton.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7628), ImageEventArgsLineSite.DisposeTreeNode(7632));
            saveButton.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7636), ImageEventArgsLineSite.DisposeTreeNode(7640), ImageEventArgsLineSite.DisposeTreeNode(7644), ImageEventArgsLineSite.DisposeTreeNode(7648));
            saveButton.Name = AddinTokenLineSite.DisposeTreeNode(9798);
            saveButton.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7652), ImageEventArgsLineSite.DisposeTreeNode(7656));
            saveButton.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7660);
            saveButton.Text = AddinTokenLineSite.DisposeTreeNode(9825);
            saveButton.UseVisualStyleBackColor = ImageEventArgsLineSite.DisposeTreeNode(7664) != 0;
            saveButton.Click += new System.EventHandler(SaveButton_Click);
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(folderTextBox);
            buttonPanel.Controls.Add(folderLabel);
            buttonPanel.Controls.Add(startButton);
            buttonPanel.Controls.Add(closeButton);
            buttonPanel.Controls.Add(saveButton);
            buttonPanel.Dock = (System.Windows.Forms.DockStyle)ImageEventArgsLineSite.DisposeTreeNode(7668);
            buttonPanel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7672), ImageEventArgsLineSite.DisposeTreeNode(7676));
            buttonPanel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7680), ImageEventArgsLineSite.DisposeTreeNode(7684), ImageEventArgsLineSite.DisposeTreeNode(7688), ImageEventArgsLineSite.DisposeTreeNode(7692));
            buttonPanel.Name = AddinTokenLineSite.DisposeTreeNode(9856);
            buttonPanel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7696), ImageEventArgsLineSite.DisposeTreeNode(7700));
            buttonPanel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7704);
            // 
            // folderTextBox
            // 
            folderTextBox.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(7708);
            folderTextBox.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7712), ImageEventArgsLineSite.DisposeTreeNode(7716));
            folderTextBox.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7720), ImageEventArgsLineSite.DisposeTreeNode(7724), ImageEventArgsLineSite.DisposeTreeNode(7728), ImageEventArgsLineSite.DisposeTreeNode(7732));
            folderTextBox.Name = AddinTokenLineSite.DisposeTreeNode(9869);
            folderTextBox.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7736), ImageEventArgsLineSite.DisposeTreeNode(7740));
            folderTextBox.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7744);
            folderTextBox.TextChanged += new System.EventHandler(FolderTextBox_TextChanged);
            // 
            // folderLabel
            // 
            folderLabel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7748), ImageEventArgsLineSite.DisposeTreeNode(7752));
            folderLabel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7756), ImageEventArgsLineSite.DisposeTreeNode(7760), ImageEventArgsLineSite.DisposeTreeNode(7764), ImageEventArgsLineSite.DisposeTreeNode(7768));
            folderLabel.Name = AddinTokenLineSite.DisposeTreeNode(9886);
            folderLabel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7772), ImageEventArgsLineSite.DisposeTreeNode(7776));
            folderLabel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7780);
            folderLabel.Text = AddinTokenLineSite.DisposeTreeNode(9903);
            folderLabel.TextAlign = (System.Drawing.ContentAlignment)ImageEventArgsLineSite.DisposeTreeNode(7784);
            // 
            // headerPanel
            // 
            headerPanel.BackColor = System.Drawing.SystemColors.Highlight;
            headerPanel.Controls.Add(headerLabel);
            headerPanel.Dock = (System.Windows.Forms.DockStyle)ImageEventArgsLineSite.DisposeTreeNode(7788);
            headerPanel.ForeColor = System.Drawing.SystemColors.HighlightText;
            headerPanel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7792), ImageEventArgsLineSite.DisposeTreeNode(7796));
            headerPanel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7800), ImageEventArgsLineSite.DisposeTreeNode(7804), ImageEventArgsLineSite.DisposeTreeNode(7808), ImageEventArgsLineSite.DisposeTreeNode(7812));
            headerPanel.Name = AddinTokenLineSite.DisposeTreeNode(10043);
            headerPanel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7816), ImageEventArgsLineSite.DisposeTreeNode(7820));
            headerPanel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7824);
            // 
            // headerLabel
            // 
            headerLabel.Font = new System.Drawing.Font(AddinTokenLineSite.DisposeTreeNode(10056), ImageEventArgsLineSite.gs(7828), (System.Drawing.FontStyle)ImageEventArgsLineSite.DisposeTreeNode(7832), (System.Drawing.GraphicsUnit)ImageEventArgsLineSite.DisposeTreeNode(7836), (byte)ImageEventArgsLineSite.DisposeTreeNode(7840));
            headerLabel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7844), ImageEventArgsLineSite.DisposeTreeNode(7848));
            headerLabel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7852), ImageEventArgsLineSite.DisposeTreeNode(7856), ImageEventArgsLineSite.DisposeTreeNode(7860), ImageEventArgsLineSite.DisposeTreeNode(7864));
            headerLabel.Name = AddinTokenLineSite.DisposeTreeNode(10097);
            headerLabel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7868), ImageEventArgsLineSite.DisposeTreeNode(7872));
            headerLabel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7876);
            headerLabel.Text = AddinTokenLineSite.DisposeTreeNode(10118);
            // 
            // completedLabel
            // 
            completedLabel.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(7880);
            completedLabel.Font = new System.Drawing.Font(AddinTokenLineSite.DisposeTreeNode(10056), ImageEventArgsLineSite.gs(7884), (System.Drawing.FontStyle)ImageEventArgsLineSite.DisposeTreeNode(7888), (System.Drawing.GraphicsUnit)ImageEventArgsLineSite.DisposeTreeNode(7892), (byte)ImageEventArgsLineSite.DisposeTreeNode(7896));
            completedLabel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7900), ImageEventArgsLineSite.DisposeTreeNode(7904));
            completedLabel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7908), ImageEventArgsLineSite.DisposeTreeNode(7912), ImageEventArgsLineSite.DisposeTreeNode(7916), ImageEventArgsLineSite.DisposeTreeNode(7920));
            completedLabel.Name = AddinTokenLineSite.DisposeTreeNode(10133);
            completedLabel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7924), ImageEventArgsLineSite.DisposeTreeNode(7928));
            completedLabel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7932);
            completedLabel.Text = AddinTokenLineSite.DisposeTreeNode(10160);
            // 
            // failedLabel
            // 
            failedLabel.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(7936);
            failedLabel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7940), ImageEventArgsLineSite.DisposeTreeNode(7944));
            failedLabel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7948), ImageEventArgsLineSite.DisposeTreeNode(7952), ImageEventArgsLineSite.DisposeTreeNode(7956), ImageEventArgsLineSite.DisposeTreeNode(7960));
            failedLabel.Name = AddinTokenLineSite.DisposeTreeNode(10183);
            failedLabel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(7964), ImageEventArgsLineSite.DisposeTreeNode(7968));
            failedLabel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(7972);
            failedLabel.Text = AddinTokenLineSite.DisposeTreeNode(10232);
            // 
            // resultPanel
            // 
            resultPanel.Controls.Add(errorLabel);
            resultPanel.Controls.Add(failedLabel);
            resultPanel.Controls.Add(completedLabel);
            resultPanel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(7976), ImageEventArgsLineSite.DisposeTreeNode(7980));
            resultPanel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(7984), ImageEventArgsLineSite.DisposeTreeNode(7988), ImageEventArgsLineSite.DisposeTreeNode(7992), ImageEventArgsLineSite.DisposeTreeNode(7996));
            resultPanel.Name = AddinTokenLineSite.DisposeTreeNode(10279);
            resultPanel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(8000), ImageEventArgsLineSite.DisposeTreeNode(8004));
            resultPanel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(8008);
            // 
            // errorLabel
            // 
            errorLabel.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(8012);
            errorLabel.Font = new System.Drawing.Font(AddinTokenLineSite.DisposeTreeNode(10056), ImageEventArgsLineSite.gs(8016), (System.Drawing.FontStyle)ImageEventArgsLineSite.DisposeTreeNode(8020), (System.Drawing.GraphicsUnit)ImageEventArgsLineSite.DisposeTreeNode(8024), (byte)ImageEventArgsLineSite.DisposeTreeNode(8028));
            errorLabel.ForeColor = System.Drawing.Color.Red;
            errorLabel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(8032), ImageEventArgsLineSite.DisposeTreeNode(8036));
            errorLabel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(8040), ImageEventArgsLineSite.DisposeTreeNode(8044), ImageEventArgsLineSite.DisposeTreeNode(8048), ImageEventArgsLineSite.DisposeTreeNode(8052));
            errorLabel.Name = AddinTokenLineSite.DisposeTreeNode(10318);
            errorLabel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(8056), ImageEventArgsLineSite.DisposeTreeNode(8060));
            errorLabel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(8064);
            errorLabel.Text = AddinTokenLineSite.DisposeTreeNode(10357);
            // 
            // progressPanel
            // 
            progressPanel.Controls.Add(messageLabel);
            progressPanel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(8068), ImageEventArgsLineSite.DisposeTreeNode(8072));
            progressPanel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(8076), ImageEventArgsLineSite.DisposeTreeNode(8080), ImageEventArgsLineSite.DisposeTreeNode(8084), ImageEventArgsLineSite.DisposeTreeNode(8088));
            progressPanel.Name = AddinTokenLineSite.DisposeTreeNode(10392);
            progressPanel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(8092), ImageEventArgsLineSite.DisposeTreeNode(8096));
            progressPanel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(8100);
            // 
            // messageLabel
            // 
            messageLabel.Anchor = (System.Windows.Forms.AnchorStyles)ImageEventArgsLineSite.DisposeTreeNode(8104);
            messageLabel.AutoSize = ImageEventArgsLineSite.DisposeTreeNode(8108) != 0;
            messageLabel.Font = new System.Drawing.Font(AddinTokenLineSite.DisposeTreeNode(10056), ImageEventArgsLineSite.gs(8112), (System.Drawing.FontStyle)ImageEventArgsLineSite.DisposeTreeNode(8116), (System.Drawing.GraphicsUnit)ImageEventArgsLineSite.DisposeTreeNode(8120), (byte)ImageEventArgsLineSite.DisposeTreeNode(8124));
            messageLabel.Location = new System.Drawing.Point(ImageEventArgsLineSite.DisposeTreeNode(8128), ImageEventArgsLineSite.DisposeTreeNode(8132));
            messageLabel.Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(8136), ImageEventArgsLineSite.DisposeTreeNode(8140), ImageEventArgsLineSite.DisposeTreeNode(8144), ImageEventArgsLineSite.DisposeTreeNode(8148));
            messageLabel.Name = AddinTokenLineSite.DisposeTreeNode(10423);
            messageLabel.Size = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(8152), ImageEventArgsLineSite.DisposeTreeNode(8156));
            messageLabel.TabIndex = ImageEventArgsLineSite.DisposeTreeNode(8160);
            messageLabel.Text = AddinTokenLineSite.DisposeTreeNode(10450);
            // 
            // StreamTableLineSite
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(ImageEventArgsLineSite.gs(8164), ImageEventArgsLineSite.gs(8168));
            AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ImageEventArgsLineSite.DisposeTreeNode(8172);
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = closeButton;
            ClientSize = new System.Drawing.Size(ImageEventArgsLineSite.DisposeTreeNode(8176), ImageEventArgsLineSite.DisposeTreeNode(8180));
            ControlBox = ImageEventArgsLineSite.DisposeTreeNode(8184) != 0;
            Controls.Add(resultPanel);
            Controls.Add(progressPanel);
            Controls.Add(headerPanel);
            Controls.Add(buttonPanel);
            FormBorderStyle = (System.Windows.Forms.FormBorderStyle)ImageEventArgsLineSite.DisposeTreeNode(8188);
            Margin = new System.Windows.Forms.Padding(ImageEventArgsLineSite.DisposeTreeNode(8192), ImageEventArgsLineSite.DisposeTreeNode(8196), ImageEventArgsLineSite.DisposeTreeNode(8200), ImageEventArgsLineSite.DisposeTreeNode(8204));
            MaximizeBox = ImageEventArgsLineSite.DisposeTreeNode(8208) != 0;
            MinimizeBox = ImageEventArgsLineSite.DisposeTreeNode(8212) != 0;
            Name = AddinTokenLineSite.DisposeTreeNode(10463);
            ShowInTaskbar = ImageEventArgsLineSite.DisposeTreeNode(8216) != 0;
            StartPosition = (System.Windows.Forms.FormStartPosition)ImageEventArgsLineSite.DisposeTreeNode(8220);
            Text = AddinTokenLineSite.DisposeTreeNode(10463);
            Load += new System.EventHandler(Form_Load);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(InsertTemplate);
            buttonPanel.ResumeLayout(ImageEventArgsLineSite.DisposeTreeNode(8224) != 0);
            buttonPanel.PerformLayout();
            headerPanel.ResumeLayout(ImageEventArgsLineSite.DisposeTreeNode(8228) != 0);
            resultPanel.ResumeLayout(ImageEventArgsLineSite.DisposeTreeNode(8232) != 0);
            progressPanel.ResumeLayout(ImageEventArgsLineSite.DisposeTreeNode(8236) != 0);
            progressPanel.PerformLayout();
            ResumeLayout(ImageEventArgsLineSite.DisposeTreeNode(8240) != 0);
        }
        #endregion
    }
}
