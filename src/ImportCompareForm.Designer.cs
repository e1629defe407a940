namespace BelveTo
{
    partial class ImportCompareForm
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
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.Text_listView1 = new System.Windows.Forms.ListView();
            this.TextItem_checkBox1 = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.Chart_listView1 = new System.Windows.Forms.ListView();
            this.ChartItem_checkBox1 = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.Table_listView1 = new System.Windows.Forms.ListView();
            this.TableItem_checkBox1 = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.Image_listView1 = new System.Windows.Forms.ListView();
            this.ImageItem_checkBox1 = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.ImageFile_listView1 = new System.Windows.Forms.ListView();
            this.ImageFileItem_checkBox1 = new System.Windows.Forms.CheckBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.listView1 = new System.Windows.Forms.ListView();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.listView2 = new System.Windows.Forms.ListView();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.listView3 = new System.Windows.Forms.ListView();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.listView4 = new System.Windows.Forms.ListView();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.Location = new System.Drawing.Point(281, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 26);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Dock = System.Windows.Forms.DockStyle.Right;
            this.button2.Location = new System.Drawing.Point(374, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(93, 26);
            this.button2.TabIndex = 2;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 402);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(467, 26);
            this.panel1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.Text_listView1);
            this.tabPage1.Controls.Add(this.TextItem_checkBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(459, 377);
            this.tabPage1.TabIndex = 5;
            this.tabPage1.Text = "Texts";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Text_listView1
            // 
            this.Text_listView1.Location = new System.Drawing.Point(0, 0);
            this.Text_listView1.Name = "Text_listView1";
            this.Text_listView1.Size = new System.Drawing.Size(459, 355);
            this.Text_listView1.TabIndex = 0;
            this.Text_listView1.UseCompatibleStateImageBehavior = false;
            this.Text_listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Text_listView_ItemCheck);
            this.Text_listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.Text_listView1_ItemSelectionChanged);
            // 
            // TextItem_checkBox1
            // 
            this.TextItem_checkBox1.AutoSize = true;
            this.TextItem_checkBox1.Location = new System.Drawing.Point(3, 358);
            this.TextItem_checkBox1.Name = "TextItem_checkBox1";
            this.TextItem_checkBox1.Size = new System.Drawing.Size(114, 16);
            this.TextItem_checkBox1.TabIndex = 1;
            this.TextItem_checkBox1.Text = "모두 선택 / 해제";
            this.TextItem_checkBox1.UseVisualStyleBackColor = true;
            this.TextItem_checkBox1.Click += new System.EventHandler(this.TextItem_checkBox1_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.Chart_listView1);
            this.tabPage4.Controls.Add(this.ChartItem_checkBox1);
            this.tabPage4.Location = new System.Drawing.Point(4, 21);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(459, 377);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Charts";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // Chart_listView1
            // 
            this.Chart_listView1.Location = new System.Drawing.Point(0, 0);
            this.Chart_listView1.Name = "Chart_listView1";
            this.Chart_listView1.Size = new System.Drawing.Size(459, 355);
            this.Chart_listView1.TabIndex = 0;
            this.Chart_listView1.UseCompatibleStateImageBehavior = false;
            this.Chart_listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Chart_listView1_ItemChecked);
            this.Chart_listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.Chart_listView1_ItemSelectionChanged);
            // 
            // ChartItem_checkBox1
            // 
            this.ChartItem_checkBox1.AutoSize = true;
            this.ChartItem_checkBox1.Location = new System.Drawing.Point(3, 358);
            this.ChartItem_checkBox1.Name = "ChartItem_checkBox1";
            this.ChartItem_checkBox1.Size = new System.Drawing.Size(114, 16);
            this.ChartItem_checkBox1.TabIndex = 1;
            this.ChartItem_checkBox1.Text = "모두 선택 / 해제";
            this.ChartItem_checkBox1.UseVisualStyleBackColor = true;
            this.ChartItem_checkBox1.Click += new System.EventHandler(this.ChartItem_checkBox1_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.Table_listView1);
            this.tabPage3.Controls.Add(this.TableItem_checkBox1);
            this.tabPage3.Location = new System.Drawing.Point(4, 21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(459, 377);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Tables";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // Table_listView1
            // 
            this.Table_listView1.Location = new System.Drawing.Point(0, 0);
            this.Table_listView1.Name = "Table_listView1";
            this.Table_listView1.Size = new System.Drawing.Size(459, 355);
            this.Table_listView1.TabIndex = 0;
            this.Table_listView1.UseCompatibleStateImageBehavior = false;
            this.Table_listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Table_listView1_ItemChecked);
            this.Table_listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.Table_listView1_ItemSelectionChanged);
            // 
            // TableItem_checkBox1
            // 
            this.TableItem_checkBox1.AutoSize = true;
            this.TableItem_checkBox1.Location = new System.Drawing.Point(3, 358);
            this.TableItem_checkBox1.Name = "TableItem_checkBox1";
            this.TableItem_checkBox1.Size = new System.Drawing.Size(114, 16);
            this.TableItem_checkBox1.TabIndex = 1;
            this.TableItem_checkBox1.Text = "모두 선택 / 해제";
            this.TableItem_checkBox1.UseVisualStyleBackColor = true;
            this.TableItem_checkBox1.Click += new System.EventHandler(this.TableItem_checkBox1_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.Image_listView1);
            this.tabPage2.Controls.Add(this.ImageItem_checkBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(459, 377);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Images";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // Image_listView1
            // 
            this.Image_listView1.Location = new System.Drawing.Point(0, 0);
            this.Image_listView1.Name = "Image_listView1";
            this.Image_listView1.Size = new System.Drawing.Size(459, 355);
            this.Image_listView1.TabIndex = 0;
            this.Image_listView1.UseCompatibleStateImageBehavior = false;
            this.Image_listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.Image_listView1_ItemChecked);
            this.Image_listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.Image_listView1_ItemSelectionChanged);
            // 
            // ImageItem_checkBox1
            // 
            this.ImageItem_checkBox1.AutoSize = true;
            this.ImageItem_checkBox1.Location = new System.Drawing.Point(3, 358);
            this.ImageItem_checkBox1.Name = "ImageItem_checkBox1";
            this.ImageItem_checkBox1.Size = new System.Drawing.Size(114, 16);
            this.ImageItem_checkBox1.TabIndex = 1;
            this.ImageItem_checkBox1.Text = "모두 선택 / 해제";
            this.ImageItem_checkBox1.UseVisualStyleBackColor = true;
            this.ImageItem_checkBox1.Click += new System.EventHandler(this.ImageItem_checkBox1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage10);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(467, 402);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.ImageFile_listView1);
            this.tabPage10.Controls.Add(this.ImageFileItem_checkBox1);
            this.tabPage10.Location = new System.Drawing.Point(4, 21);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(459, 377);
            this.tabPage10.TabIndex = 7;
            this.tabPage10.Text = "Image Files";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // ImageFile_listView1
            // 
            this.ImageFile_listView1.Location = new System.Drawing.Point(0, 0);
            this.ImageFile_listView1.Name = "ImageFile_listView1";
            this.ImageFile_listView1.Size = new System.Drawing.Size(459, 355);
            this.ImageFile_listView1.TabIndex = 0;
            this.ImageFile_listView1.UseCompatibleStateImageBehavior = false;
            this.ImageFile_listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ImageFile_listView1_ItemChecked);
            this.ImageFile_listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ImageFile_listView1_ItemSelectionChanged);
            // 
            // ImageFileItem_checkBox1
            // 
            this.ImageFileItem_checkBox1.AutoSize = true;
            this.ImageFileItem_checkBox1.Location = new System.Drawing.Point(3, 358);
            this.ImageFileItem_checkBox1.Name = "ImageFileItem_checkBox1";
            this.ImageFileItem_checkBox1.Size = new System.Drawing.Size(114, 16);
            this.ImageFileItem_checkBox1.TabIndex = 1;
            this.ImageFileItem_checkBox1.Text = "모두 선택 / 해제";
            this.ImageFileItem_checkBox1.UseVisualStyleBackColor = true;
            this.ImageFileItem_checkBox1.Click += new System.EventHandler(this.ImageFileItem_checkBox1_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.listView1);
            this.tabPage5.Controls.Add(this.checkBox1);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(509, 319);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "IMAGES";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Location = new System.Drawing.Point(3, 3);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(503, 297);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBox1.Location = new System.Drawing.Point(3, 300);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(503, 16);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "모두 선택 / 해제";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.listView2);
            this.tabPage6.Controls.Add(this.checkBox2);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(509, 319);
            this.tabPage6.TabIndex = 2;
            this.tabPage6.Text = "TABLES";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // listView2
            // 
            this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView2.Location = new System.Drawing.Point(0, 0);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(509, 303);
            this.listView2.TabIndex = 0;
            this.listView2.UseCompatibleStateImageBehavior = false;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBox2.Location = new System.Drawing.Point(0, 303);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(509, 16);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "모두 선택 / 해제";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.listView3);
            this.tabPage7.Controls.Add(this.checkBox3);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(509, 319);
            this.tabPage7.TabIndex = 3;
            this.tabPage7.Text = "CHARTS";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // listView3
            // 
            this.listView3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView3.Location = new System.Drawing.Point(0, 0);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(509, 303);
            this.listView3.TabIndex = 0;
            this.listView3.UseCompatibleStateImageBehavior = false;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBox3.Location = new System.Drawing.Point(0, 303);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(509, 16);
            this.checkBox3.TabIndex = 1;
            this.checkBox3.Text = "모두 선택 / 해제";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.listView4);
            this.tabPage8.Controls.Add(this.checkBox4);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(509, 319);
            this.tabPage8.TabIndex = 5;
            this.tabPage8.Text = "TEXT";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // listView4
            // 
            this.listView4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView4.Location = new System.Drawing.Point(3, 3);
            this.listView4.Name = "listView4";
            this.listView4.Size = new System.Drawing.Size(503, 297);
            this.listView4.TabIndex = 0;
            this.listView4.UseCompatibleStateImageBehavior = false;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBox4.Location = new System.Drawing.Point(3, 300);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(503, 16);
            this.checkBox4.TabIndex = 1;
            this.checkBox4.Text = "모두 선택 / 해제";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // ImportCompareForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(467, 428);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportCompareForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = TC._K("AUTO_REGENERATION_LIST");
            this.Load += new System.EventHandler(this.ImportCompareForm_Load);
            this.panel1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView Text_listView1;
        private System.Windows.Forms.CheckBox TextItem_checkBox1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.ListView Chart_listView1;
        private System.Windows.Forms.CheckBox ChartItem_checkBox1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView Table_listView1;
        private System.Windows.Forms.CheckBox TableItem_checkBox1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView Image_listView1;
        private System.Windows.Forms.CheckBox ImageItem_checkBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.ListView listView3;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.ListView listView4;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.ListView ImageFile_listView1;
        private System.Windows.Forms.CheckBox ImageFileItem_checkBox1;
    }
}
