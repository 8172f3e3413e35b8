namespace Jalberia.Hippocrates.LiveUpdate
{
    partial class LiveUpdateForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveUpdateForm));
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.tabIntroduction = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStep1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnChooseArchive = new Infragistics.Win.Misc.UltraButton();
            this.lblUpdateZIP = new Infragistics.Win.Misc.UltraLabel();
            this.lblUpdateZIPInfo = new Infragistics.Win.Misc.UltraLabel();
            this.lblDBVersion = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblFolderLocation = new Infragistics.Win.Misc.UltraLabel();
            this.lblFolder = new Infragistics.Win.Misc.UltraLabel();
            this.tabDBUpdate = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStep3 = new Infragistics.Win.Misc.UltraLabel();
            this.lblUpdateDB = new System.Windows.Forms.Label();
            this.tabCopyFiles = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStep4 = new Infragistics.Win.Misc.UltraLabel();
            this.lblExtractFiles2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblExtractFiles1 = new Infragistics.Win.Misc.UltraLabel();
            this.tabFinish = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblStep6 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlSteps = new System.Windows.Forms.Panel();
            this.lblPreparation = new Infragistics.Win.Misc.UltraLabel();
            this.lblFinish = new Infragistics.Win.Misc.UltraLabel();
            this.lblPostInstall = new Infragistics.Win.Misc.UltraLabel();
            this.lblFileCopy = new Infragistics.Win.Misc.UltraLabel();
            this.lblDBUpdate = new Infragistics.Win.Misc.UltraLabel();
            this.lblIntroduction = new Infragistics.Win.Misc.UltraLabel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.pnlInformation = new System.Windows.Forms.Panel();
            this.lblInformation = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.tcControls = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.dlgOpenArchive = new System.Windows.Forms.OpenFileDialog();
            this.tabIntroduction.SuspendLayout();
            this.tabDBUpdate.SuspendLayout();
            this.tabCopyFiles.SuspendLayout();
            this.tabFinish.SuspendLayout();
            this.pnlSteps.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlInformation.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcControls)).BeginInit();
            this.tcControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabIntroduction
            // 
            this.tabIntroduction.Controls.Add(this.lblStep1);
            this.tabIntroduction.Controls.Add(this.btnChooseArchive);
            this.tabIntroduction.Controls.Add(this.lblUpdateZIP);
            this.tabIntroduction.Controls.Add(this.lblUpdateZIPInfo);
            this.tabIntroduction.Controls.Add(this.lblDBVersion);
            this.tabIntroduction.Controls.Add(this.ultraLabel1);
            this.tabIntroduction.Controls.Add(this.lblFolderLocation);
            this.tabIntroduction.Controls.Add(this.lblFolder);
            this.tabIntroduction.Location = new System.Drawing.Point(1, 23);
            this.tabIntroduction.Name = "tabIntroduction";
            this.tabIntroduction.Size = new System.Drawing.Size(494, 313);
            // 
            // lblStep1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.lblStep1.Appearance = appearance1;
            this.lblStep1.Location = new System.Drawing.Point(271, 296);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(215, 20);
            this.lblStep1.TabIndex = 7;
            this.lblStep1.Text = "Натиснете \"Напред\", за да продължите";
            // 
            // btnChooseArchive
            // 
            this.btnChooseArchive.Location = new System.Drawing.Point(454, 103);
            this.btnChooseArchive.Name = "btnChooseArchive";
            this.btnChooseArchive.Size = new System.Drawing.Size(32, 23);
            this.btnChooseArchive.TabIndex = 6;
            this.btnChooseArchive.Text = "...";
            this.btnChooseArchive.Click += new System.EventHandler(this.btnChooseArchive_Click);
            // 
            // lblUpdateZIP
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblUpdateZIP.Appearance = appearance2;
            this.lblUpdateZIP.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.lblUpdateZIP.Location = new System.Drawing.Point(9, 103);
            this.lblUpdateZIP.Name = "lblUpdateZIP";
            this.lblUpdateZIP.Size = new System.Drawing.Size(439, 23);
            this.lblUpdateZIP.TabIndex = 5;
            // 
            // lblUpdateZIPInfo
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Middle";
            this.lblUpdateZIPInfo.Appearance = appearance3;
            this.lblUpdateZIPInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblUpdateZIPInfo.Location = new System.Drawing.Point(9, 78);
            this.lblUpdateZIPInfo.Name = "lblUpdateZIPInfo";
            this.lblUpdateZIPInfo.Size = new System.Drawing.Size(125, 19);
            this.lblUpdateZIPInfo.TabIndex = 4;
            this.lblUpdateZIPInfo.Text = "Пакет за обновяване";
            // 
            // lblDBVersion
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.lblDBVersion.Appearance = appearance4;
            this.lblDBVersion.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.lblDBVersion.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.lblDBVersion.Location = new System.Drawing.Point(130, 136);
            this.lblDBVersion.Name = "lblDBVersion";
            this.lblDBVersion.Size = new System.Drawing.Size(318, 23);
            this.lblDBVersion.TabIndex = 3;
            // 
            // ultraLabel1
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            appearance5.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance5;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 137);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel1.TabIndex = 2;
            this.ultraLabel1.Text = "Дата на базата";
            // 
            // lblFolderLocation
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.lblFolderLocation.Appearance = appearance6;
            this.lblFolderLocation.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.lblFolderLocation.Location = new System.Drawing.Point(9, 48);
            this.lblFolderLocation.Name = "lblFolderLocation";
            this.lblFolderLocation.Size = new System.Drawing.Size(477, 23);
            this.lblFolderLocation.TabIndex = 1;
            // 
            // lblFolder
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.TextHAlignAsString = "Center";
            appearance7.TextVAlignAsString = "Middle";
            this.lblFolder.Appearance = appearance7;
            this.lblFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblFolder.Location = new System.Drawing.Point(9, 23);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(125, 19);
            this.lblFolder.TabIndex = 0;
            this.lblFolder.Text = "Папка на Хипократ-D";
            // 
            // tabDBUpdate
            // 
            this.tabDBUpdate.Controls.Add(this.lblStep3);
            this.tabDBUpdate.Controls.Add(this.lblUpdateDB);
            this.tabDBUpdate.Location = new System.Drawing.Point(-10000, -10000);
            this.tabDBUpdate.Name = "tabDBUpdate";
            this.tabDBUpdate.Size = new System.Drawing.Size(494, 313);
            // 
            // lblStep3
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.lblStep3.Appearance = appearance8;
            this.lblStep3.Location = new System.Drawing.Point(271, 293);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(215, 20);
            this.lblStep3.TabIndex = 8;
            this.lblStep3.Text = "Натиснете \"Напред\", за да продължите";
            this.lblStep3.Visible = false;
            // 
            // lblUpdateDB
            // 
            this.lblUpdateDB.BackColor = System.Drawing.Color.Transparent;
            this.lblUpdateDB.Location = new System.Drawing.Point(9, 21);
            this.lblUpdateDB.Name = "lblUpdateDB";
            this.lblUpdateDB.Size = new System.Drawing.Size(303, 23);
            this.lblUpdateDB.TabIndex = 0;
            this.lblUpdateDB.Text = "Обновяване";
            this.lblUpdateDB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabCopyFiles
            // 
            this.tabCopyFiles.Controls.Add(this.lblStep4);
            this.tabCopyFiles.Controls.Add(this.lblExtractFiles2);
            this.tabCopyFiles.Controls.Add(this.lblExtractFiles1);
            this.tabCopyFiles.Location = new System.Drawing.Point(-10000, -10000);
            this.tabCopyFiles.Name = "tabCopyFiles";
            this.tabCopyFiles.Size = new System.Drawing.Size(494, 313);
            // 
            // lblStep4
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.lblStep4.Appearance = appearance9;
            this.lblStep4.Location = new System.Drawing.Point(271, 293);
            this.lblStep4.Name = "lblStep4";
            this.lblStep4.Size = new System.Drawing.Size(215, 20);
            this.lblStep4.TabIndex = 8;
            this.lblStep4.Text = "Натиснете \"Напред\", за да продължите";
            this.lblStep4.Visible = false;
            // 
            // lblExtractFiles2
            // 
            appearance10.BackColor = System.Drawing.Color.Transparent;
            this.lblExtractFiles2.Appearance = appearance10;
            this.lblExtractFiles2.Location = new System.Drawing.Point(9, 48);
            this.lblExtractFiles2.Name = "lblExtractFiles2";
            this.lblExtractFiles2.Size = new System.Drawing.Size(318, 23);
            this.lblExtractFiles2.TabIndex = 1;
            this.lblExtractFiles2.Text = "Моля, изчакайте...";
            // 
            // lblExtractFiles1
            // 
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.lblExtractFiles1.Appearance = appearance11;
            this.lblExtractFiles1.Location = new System.Drawing.Point(9, 21);
            this.lblExtractFiles1.Name = "lblExtractFiles1";
            this.lblExtractFiles1.Size = new System.Drawing.Size(463, 22);
            this.lblExtractFiles1.TabIndex = 0;
            this.lblExtractFiles1.Text = "В момента тече разархивиране на файлове.";
            // 
            // tabFinish
            // 
            this.tabFinish.Controls.Add(this.lblStep6);
            this.tabFinish.Location = new System.Drawing.Point(-10000, -10000);
            this.tabFinish.Name = "tabFinish";
            this.tabFinish.Size = new System.Drawing.Size(494, 313);
            // 
            // lblStep6
            // 
            appearance12.BackColor = System.Drawing.Color.Transparent;
            this.lblStep6.Appearance = appearance12;
            this.lblStep6.Location = new System.Drawing.Point(271, 293);
            this.lblStep6.Name = "lblStep6";
            this.lblStep6.Size = new System.Drawing.Size(215, 20);
            this.lblStep6.TabIndex = 8;
            this.lblStep6.Text = "Натиснете \"Изход\", за да излезете";
            this.lblStep6.Visible = false;
            // 
            // pnlSteps
            // 
            this.pnlSteps.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSteps.BackgroundImage")));
            this.pnlSteps.Controls.Add(this.lblPreparation);
            this.pnlSteps.Controls.Add(this.lblFinish);
            this.pnlSteps.Controls.Add(this.lblPostInstall);
            this.pnlSteps.Controls.Add(this.lblFileCopy);
            this.pnlSteps.Controls.Add(this.lblDBUpdate);
            this.pnlSteps.Controls.Add(this.lblIntroduction);
            this.pnlSteps.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSteps.Location = new System.Drawing.Point(0, 0);
            this.pnlSteps.Name = "pnlSteps";
            this.pnlSteps.Size = new System.Drawing.Size(120, 500);
            this.pnlSteps.TabIndex = 0;
            // 
            // lblPreparation
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            appearance13.TextHAlignAsString = "Center";
            appearance13.TextVAlignAsString = "Middle";
            this.lblPreparation.Appearance = appearance13;
            this.lblPreparation.Location = new System.Drawing.Point(3, 93);
            this.lblPreparation.Name = "lblPreparation";
            this.lblPreparation.Size = new System.Drawing.Size(114, 50);
            this.lblPreparation.TabIndex = 5;
            this.lblPreparation.Text = "Подготовка";
            // 
            // lblFinish
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            appearance14.TextHAlignAsString = "Center";
            appearance14.TextVAlignAsString = "Middle";
            this.lblFinish.Appearance = appearance14;
            this.lblFinish.Location = new System.Drawing.Point(3, 312);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new System.Drawing.Size(114, 50);
            this.lblFinish.TabIndex = 4;
            this.lblFinish.Text = "Край";
            // 
            // lblPostInstall
            // 
            appearance15.BackColor = System.Drawing.Color.Transparent;
            appearance15.TextHAlignAsString = "Center";
            appearance15.TextVAlignAsString = "Middle";
            this.lblPostInstall.Appearance = appearance15;
            this.lblPostInstall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblPostInstall.Location = new System.Drawing.Point(3, 257);
            this.lblPostInstall.Name = "lblPostInstall";
            this.lblPostInstall.Size = new System.Drawing.Size(114, 50);
            this.lblPostInstall.TabIndex = 3;
            this.lblPostInstall.Text = "Слединсталационни задачи";
            // 
            // lblFileCopy
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            appearance16.TextHAlignAsString = "Center";
            appearance16.TextVAlignAsString = "Middle";
            this.lblFileCopy.Appearance = appearance16;
            this.lblFileCopy.Location = new System.Drawing.Point(3, 202);
            this.lblFileCopy.Name = "lblFileCopy";
            this.lblFileCopy.Size = new System.Drawing.Size(114, 50);
            this.lblFileCopy.TabIndex = 2;
            this.lblFileCopy.Text = "Копиране на файлове";
            // 
            // lblDBUpdate
            // 
            appearance17.BackColor = System.Drawing.Color.Transparent;
            appearance17.TextHAlignAsString = "Center";
            appearance17.TextVAlignAsString = "Middle";
            this.lblDBUpdate.Appearance = appearance17;
            this.lblDBUpdate.Location = new System.Drawing.Point(3, 147);
            this.lblDBUpdate.Name = "lblDBUpdate";
            this.lblDBUpdate.Size = new System.Drawing.Size(114, 50);
            this.lblDBUpdate.TabIndex = 1;
            this.lblDBUpdate.Text = "Обновяване на базата";
            // 
            // lblIntroduction
            // 
            appearance18.BackColor = System.Drawing.Color.Transparent;
            appearance18.TextHAlignAsString = "Center";
            appearance18.TextVAlignAsString = "Middle";
            this.lblIntroduction.Appearance = appearance18;
            this.lblIntroduction.Location = new System.Drawing.Point(3, 40);
            this.lblIntroduction.Name = "lblIntroduction";
            this.lblIntroduction.Size = new System.Drawing.Size(114, 50);
            this.lblIntroduction.TabIndex = 0;
            this.lblIntroduction.Text = "Начало";
            // 
            // pnlButtons
            // 
            this.pnlButtons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnPrev);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(120, 443);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(500, 57);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnNext
            // 
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNext.Location = new System.Drawing.Point(374, 18);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Напред";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Enabled = false;
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrev.Location = new System.Drawing.Point(272, 18);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(96, 23);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "На&зад";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // pnlInformation
            // 
            this.pnlInformation.BackColor = System.Drawing.SystemColors.Control;
            this.pnlInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInformation.Controls.Add(this.lblInformation);
            this.pnlInformation.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInformation.Location = new System.Drawing.Point(120, 0);
            this.pnlInformation.Name = "pnlInformation";
            this.pnlInformation.Size = new System.Drawing.Size(500, 102);
            this.pnlInformation.TabIndex = 2;
            // 
            // lblInformation
            // 
            this.lblInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblInformation.Location = new System.Drawing.Point(5, 12);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(482, 76);
            this.lblInformation.TabIndex = 0;
            this.lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.tcControls);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(120, 102);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(500, 341);
            this.pnlMain.TabIndex = 3;
            // 
            // tcControls
            // 
            this.tcControls.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tcControls.Controls.Add(this.tabIntroduction);
            this.tcControls.Controls.Add(this.tabDBUpdate);
            this.tcControls.Controls.Add(this.tabCopyFiles);
            this.tcControls.Controls.Add(this.tabFinish);
            this.tcControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcControls.Location = new System.Drawing.Point(0, 0);
            this.tcControls.Name = "tcControls";
            this.tcControls.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tcControls.Size = new System.Drawing.Size(498, 339);
            this.tcControls.TabIndex = 0;
            ultraTab1.TabPage = this.tabIntroduction;
            ultraTab1.Text = "Стъпка 1";
            ultraTab2.TabPage = this.tabDBUpdate;
            ultraTab2.Text = "Стъпка 2";
            ultraTab3.TabPage = this.tabCopyFiles;
            ultraTab3.Text = "Стъпка 3";
            ultraTab4.TabPage = this.tabFinish;
            ultraTab4.Text = "Стъпка 4";
            this.tcControls.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(494, 313);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "apply.png");
            this.imgList.Images.SetKeyName(1, "cancel.png");
            this.imgList.Images.SetKeyName(2, "Next.png");
            this.imgList.Images.SetKeyName(3, "Prev.png");
            // 
            // dlgOpenArchive
            // 
            this.dlgOpenArchive.DefaultExt = "*.zip";
            this.dlgOpenArchive.Filter = "Hippocrates Updates|*.zip|All files|*.*";
            // 
            // LiveUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 500);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlInformation);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlSteps);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LiveUpdateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Обновяване";
            this.Load += new System.EventHandler(this.LiveUpdateForm_Load);
            this.tabIntroduction.ResumeLayout(false);
            this.tabDBUpdate.ResumeLayout(false);
            this.tabCopyFiles.ResumeLayout(false);
            this.tabFinish.ResumeLayout(false);
            this.pnlSteps.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlInformation.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcControls)).EndInit();
            this.tcControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlSteps;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Panel pnlInformation;
        private System.Windows.Forms.Panel pnlMain;
        private Infragistics.Win.Misc.UltraLabel lblIntroduction;
        private Infragistics.Win.Misc.UltraLabel lblPostInstall;
        private Infragistics.Win.Misc.UltraLabel lblFileCopy;
        private Infragistics.Win.Misc.UltraLabel lblDBUpdate;
        private Infragistics.Win.Misc.UltraLabel lblFinish;
        private Infragistics.Win.Misc.UltraLabel lblPreparation;
        private System.Windows.Forms.Label lblInformation;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tcControls;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabIntroduction;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabDBUpdate;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabCopyFiles;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabFinish;
        private Infragistics.Win.Misc.UltraLabel lblFolderLocation;
        private Infragistics.Win.Misc.UltraLabel lblFolder;
        private Infragistics.Win.Misc.UltraLabel lblDBVersion;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.ImageList imgList;
        private Infragistics.Win.Misc.UltraLabel lblUpdateZIP;
        private Infragistics.Win.Misc.UltraLabel lblUpdateZIPInfo;
        private Infragistics.Win.Misc.UltraLabel lblExtractFiles2;
        private Infragistics.Win.Misc.UltraLabel lblExtractFiles1;
        private Infragistics.Win.Misc.UltraButton btnChooseArchive;
        private System.Windows.Forms.OpenFileDialog dlgOpenArchive;
        private System.Windows.Forms.Label lblUpdateDB;
        private Infragistics.Win.Misc.UltraLabel lblStep1;
        private Infragistics.Win.Misc.UltraLabel lblStep3;
        private Infragistics.Win.Misc.UltraLabel lblStep4;
        private Infragistics.Win.Misc.UltraLabel lblStep6;
    }
}
