using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using Core = iFile.iFileCore;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHelpWindow : BaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Utility.CommonUtil.DetachEvents(this);
            formObject = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelHelpWindow = new System.Windows.Forms.Panel();
            this.panelLegend = new System.Windows.Forms.Panel();
            this.pnlLegendPic = new System.Windows.Forms.Panel();
            this.labelLegend = new System.Windows.Forms.Label();
            this.pnlDimDom = new System.Windows.Forms.Panel();
            this.dgDimDom = new System.Windows.Forms.DataGridView();
            this.lblDimDom = new System.Windows.Forms.Label();
            this.panelReference = new System.Windows.Forms.Panel();
            this.dataGridViewRef = new System.Windows.Forms.DataGridView();
            this.labelRef = new System.Windows.Forms.Label();
            this.panelProperty = new System.Windows.Forms.Panel();
            this.dataGridViewProp = new System.Windows.Forms.DataGridView();
            this.labelProp = new System.Windows.Forms.Label();
            this.panelSynonym = new System.Windows.Forms.Panel();
            this.dataGridViewSynonym = new System.Windows.Forms.DataGridView();
            this.labelSyn = new System.Windows.Forms.Label();
            this.panelGuidance = new System.Windows.Forms.Panel();
            this.paneltxtControl = new System.Windows.Forms.Panel();
            this.textControlGuidance = new TXTextControl.TextControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.zoomControlNew1 = new iFile.iFileCustom.UI.UserControls.CustomZoomControl();
            this.linkLabelGuidance = new System.Windows.Forms.LinkLabel();
            this.labelGuidance = new System.Windows.Forms.Label();
            this.panelLabel = new System.Windows.Forms.Panel();
            this.dataGridViewLabels = new System.Windows.Forms.DataGridView();
            this.labelLab = new System.Windows.Forms.Label();
            this.textBoxSelectedElement = new System.Windows.Forms.TextBox();
            this.panelHelpWindow.SuspendLayout();
            this.panelLegend.SuspendLayout();
            this.pnlDimDom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDimDom)).BeginInit();
            this.panelReference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRef)).BeginInit();
            this.panelProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProp)).BeginInit();
            this.panelSynonym.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSynonym)).BeginInit();
            this.panelGuidance.SuspendLayout();
            this.paneltxtControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLabels)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHelpWindow
            // 
            this.panelHelpWindow.AutoScroll = true;
            this.panelHelpWindow.BackColor = System.Drawing.Color.Transparent;
            this.panelHelpWindow.Controls.Add(this.panelLegend);
            this.panelHelpWindow.Controls.Add(this.pnlDimDom);
            this.panelHelpWindow.Controls.Add(this.panelReference);
            this.panelHelpWindow.Controls.Add(this.panelProperty);
            this.panelHelpWindow.Controls.Add(this.panelSynonym);
            this.panelHelpWindow.Controls.Add(this.panelGuidance);
            this.panelHelpWindow.Controls.Add(this.panelLabel);
            this.panelHelpWindow.Controls.Add(this.textBoxSelectedElement);
            this.panelHelpWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHelpWindow.Location = new System.Drawing.Point(0, 0);
            this.panelHelpWindow.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.panelHelpWindow.Name = "panelHelpWindow";
            this.panelHelpWindow.Padding = new System.Windows.Forms.Padding(10);
            this.panelHelpWindow.Size = new System.Drawing.Size(469, 472);
            this.panelHelpWindow.TabIndex = 5;
            // 
            // panelLegend
            // 
            this.panelLegend.BackColor = System.Drawing.Color.Transparent;
            this.panelLegend.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.panelLegend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelLegend.Controls.Add(this.pnlLegendPic);
            this.panelLegend.Controls.Add(this.labelLegend);
            this.panelLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLegend.Location = new System.Drawing.Point(10, 367);
            this.panelLegend.Name = "panelLegend";
            this.panelLegend.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelLegend.Size = new System.Drawing.Size(449, 33);
            this.panelLegend.TabIndex = 13;
            //
            // pnlLegendPic
            //
            this.pnlLegendPic.BackColor = System.Drawing.Color.White;
            this.pnlLegendPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLegendPic.Location = new System.Drawing.Point(0, 31);
            this.pnlLegendPic.Name = "pnlLegendPic";
            this.pnlLegendPic.Size = new System.Drawing.Size(449, 2);
            this.pnlLegendPic.TabIndex = 7;
            // 
            // labelLegend
            // 
            this.labelLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLegend.ForeColor = System.Drawing.Color.Black;
            this.labelLegend.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.labelLegend.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelLegend.Location = new System.Drawing.Point(0, 2);
            this.labelLegend.Name = "labelLegend";
            this.labelLegend.Size = new System.Drawing.Size(449, 29);
            this.labelLegend.TabIndex = 6;
            this.labelLegend.Text = "Legend";
            this.labelLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLegend.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // pnlDimDom
            // 
            this.pnlDimDom.BackColor = System.Drawing.Color.Transparent;
            this.pnlDimDom.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.pnlDimDom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlDimDom.Controls.Add(this.dgDimDom);
            this.pnlDimDom.Controls.Add(this.lblDimDom);
            this.pnlDimDom.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDimDom.Location = new System.Drawing.Point(10, 339);
            this.pnlDimDom.Name = "pnlDimDom";
            this.pnlDimDom.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pnlDimDom.Size = new System.Drawing.Size(449, 28);
            this.pnlDimDom.TabIndex = 14;
            // 
            // dgDimDom
            // 
            this.dgDimDom.AllowUserToAddRows = false;
            this.dgDimDom.AllowUserToDeleteRows = false;
            this.dgDimDom.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDimDom.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dgDimDom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgDimDom.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDimDom.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgDimDom.ColumnHeadersVisible = false;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDimDom.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgDimDom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgDimDom.Location = new System.Drawing.Point(0, 31);
            this.dgDimDom.Name = "dgDimDom";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDimDom.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dgDimDom.RowHeadersVisible = false;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDimDom.RowsDefaultCellStyle = dataGridViewCellStyle11;
            this.dgDimDom.Size = new System.Drawing.Size(449, 0);
            this.dgDimDom.TabIndex = 7;
            // 
            // lblDimDom
            // 
            this.lblDimDom.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDimDom.ForeColor = System.Drawing.Color.Black;
            this.lblDimDom.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.lblDimDom.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblDimDom.Location = new System.Drawing.Point(0, 2);
            this.lblDimDom.Name = "lblDimDom";
            this.lblDimDom.Size = new System.Drawing.Size(449, 29);
            this.lblDimDom.TabIndex = 6;
            this.lblDimDom.Text = "Dimension Domain";
            this.lblDimDom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelReference
            // 
            this.panelReference.BackColor = System.Drawing.Color.Transparent;
            this.panelReference.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.panelReference.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelReference.Controls.Add(this.dataGridViewRef);
            this.panelReference.Controls.Add(this.labelRef);
            this.panelReference.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelReference.Location = new System.Drawing.Point(10, 311);
            this.panelReference.Name = "panelReference";
            this.panelReference.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelReference.Size = new System.Drawing.Size(449, 28);
            this.panelReference.TabIndex = 12;
            // 
            // dataGridViewRef
            // 
            this.dataGridViewRef.AllowUserToAddRows = false;
            this.dataGridViewRef.AllowUserToDeleteRows = false;
            this.dataGridViewRef.AllowUserToResizeRows = false;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRef.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewRef.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewRef.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRef.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewRef.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRef.ColumnHeadersVisible = false;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRef.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewRef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewRef.Location = new System.Drawing.Point(0, 27);
            this.dataGridViewRef.Name = "dataGridViewRef";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRef.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewRef.RowHeadersVisible = false;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRef.RowsDefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewRef.Size = new System.Drawing.Size(449, 1);
            this.dataGridViewRef.TabIndex = 7;
            // 
            // labelRef
            // 
            this.labelRef.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelRef.ForeColor = System.Drawing.Color.Black;
            this.labelRef.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.labelRef.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelRef.Location = new System.Drawing.Point(0, 2);
            this.labelRef.Name = "labelRef";
            this.labelRef.Size = new System.Drawing.Size(449, 25);
            this.labelRef.TabIndex = 6;
            this.labelRef.Text = "Element References";
            this.labelRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelRef.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // panelProperty
            // 
            this.panelProperty.BackColor = System.Drawing.Color.Transparent;
            this.panelProperty.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.panelProperty.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelProperty.Controls.Add(this.dataGridViewProp);
            this.panelProperty.Controls.Add(this.labelProp);
            this.panelProperty.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProperty.Location = new System.Drawing.Point(10, 283);
            this.panelProperty.Name = "panelProperty";
            this.panelProperty.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelProperty.Size = new System.Drawing.Size(449, 28);
            this.panelProperty.TabIndex = 11;
            // 
            // dataGridViewProp
            // 
            this.dataGridViewProp.AllowUserToAddRows = false;
            this.dataGridViewProp.AllowUserToDeleteRows = false;
            this.dataGridViewProp.AllowUserToResizeRows = false;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProp.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle17;
            this.dataGridViewProp.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewProp.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProp.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dataGridViewProp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProp.ColumnHeadersVisible = false;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProp.DefaultCellStyle = dataGridViewCellStyle19;
            this.dataGridViewProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewProp.Location = new System.Drawing.Point(0, 27);
            this.dataGridViewProp.Name = "dataGridViewProp";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProp.RowHeadersDefaultCellStyle = dataGridViewCellStyle20;
            this.dataGridViewProp.RowHeadersVisible = false;
            dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProp.RowsDefaultCellStyle = dataGridViewCellStyle21;
            this.dataGridViewProp.Size = new System.Drawing.Size(449, 1);
            this.dataGridViewProp.TabIndex = 6;
            // 
            // labelProp
            // 
            this.labelProp.BackColor = System.Drawing.Color.Transparent;
            this.labelProp.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProp.ForeColor = System.Drawing.Color.Black;
            this.labelProp.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.labelProp.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelProp.Location = new System.Drawing.Point(0, 2);
            this.labelProp.Name = "labelProp";
            this.labelProp.Size = new System.Drawing.Size(449, 25);
            this.labelProp.TabIndex = 5;
            this.labelProp.Text = "Element Properties";
            this.labelProp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelProp.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // panelSynonym
            // 
            this.panelSynonym.BackColor = System.Drawing.Color.Transparent;
            this.panelSynonym.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.panelSynonym.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelSynonym.Controls.Add(this.dataGridViewSynonym);
            this.panelSynonym.Controls.Add(this.labelSyn);
            this.panelSynonym.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSynonym.Location = new System.Drawing.Point(10, 255);
            this.panelSynonym.Name = "panelSynonym";
            this.panelSynonym.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelSynonym.Size = new System.Drawing.Size(449, 28);
            this.panelSynonym.TabIndex = 10;
            this.panelSynonym.Visible = false;
            // 
            // dataGridViewSynonym
            // 
            this.dataGridViewSynonym.AllowUserToAddRows = false;
            this.dataGridViewSynonym.AllowUserToDeleteRows = false;
            this.dataGridViewSynonym.AllowUserToResizeRows = false;
            dataGridViewCellStyle22.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSynonym.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle22;
            this.dataGridViewSynonym.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewSynonym.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSynonym.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle23;
            this.dataGridViewSynonym.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSynonym.ColumnHeadersVisible = false;
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle24.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle24.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle24.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSynonym.DefaultCellStyle = dataGridViewCellStyle24;
            this.dataGridViewSynonym.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSynonym.Location = new System.Drawing.Point(0, 28);
            this.dataGridViewSynonym.Name = "dataGridViewSynonym";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle25.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle25.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle25.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle25.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSynonym.RowHeadersDefaultCellStyle = dataGridViewCellStyle25;
            this.dataGridViewSynonym.RowHeadersVisible = false;
            dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSynonym.RowsDefaultCellStyle = dataGridViewCellStyle26;
            this.dataGridViewSynonym.Size = new System.Drawing.Size(449, 0);
            this.dataGridViewSynonym.TabIndex = 5;
            // 
            // labelSyn
            // 
            this.labelSyn.BackColor = System.Drawing.Color.Transparent;
            this.labelSyn.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelSyn.ForeColor = System.Drawing.Color.Black;
            this.labelSyn.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.labelSyn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelSyn.Location = new System.Drawing.Point(0, 2);
            this.labelSyn.Name = "labelSyn";
            this.labelSyn.Size = new System.Drawing.Size(449, 26);
            this.labelSyn.TabIndex = 4;
            this.labelSyn.Text = "Element Synonyms";
            this.labelSyn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSyn.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // panelGuidance
            // 
            this.panelGuidance.BackColor = System.Drawing.Color.Transparent;
            this.panelGuidance.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.panelGuidance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelGuidance.Controls.Add(this.paneltxtControl);
            this.panelGuidance.Controls.Add(this.labelGuidance);
            this.panelGuidance.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGuidance.Location = new System.Drawing.Point(10, 59);
            this.panelGuidance.Name = "panelGuidance";
            this.panelGuidance.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelGuidance.Size = new System.Drawing.Size(449, 196);
            this.panelGuidance.TabIndex = 9;
            this.panelGuidance.Visible = false;
            // 
            // paneltxtControl
            // 
            this.paneltxtControl.Controls.Add(this.textControlGuidance);
            this.paneltxtControl.Controls.Add(this.panel1);
            this.paneltxtControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paneltxtControl.Location = new System.Drawing.Point(0, 27);
            this.paneltxtControl.Name = "paneltxtControl";
            this.paneltxtControl.Size = new System.Drawing.Size(449, 169);
            this.paneltxtControl.TabIndex = 10;
            // 
            // textControlGuidance
            // 
            this.textControlGuidance.Dock = System.Windows.Forms.DockStyle.Top;
            this.textControlGuidance.EditMode = TXTextControl.EditMode.ReadOnly;
            this.textControlGuidance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textControlGuidance.Location = new System.Drawing.Point(0, 0);
            this.textControlGuidance.Name = "textControlGuidance";
            this.textControlGuidance.Size = new System.Drawing.Size(449, 280);
            this.textControlGuidance.TabIndex = 0;
            this.textControlGuidance.UserNames = null;
            this.textControlGuidance.ViewMode = TXTextControl.ViewMode.WebLayout;
            this.textControlGuidance.ZoomFactor = 50;
            this.textControlGuidance.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textControlGuidance_MouseClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.zoomControlNew1);
            this.panel1.Controls.Add(this.linkLabelGuidance);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 140);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(449, 29);
            this.panel1.TabIndex = 13;
            // 
            // zoomControlNew1
            // 
            this.zoomControlNew1.BackColor = System.Drawing.Color.Transparent;
            this.zoomControlNew1.Location = new System.Drawing.Point(267, 3);
            this.zoomControlNew1.MinimumSize = new System.Drawing.Size(100, 21);
            this.zoomControlNew1.Name = "zoomControlNew1";
            this.zoomControlNew1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.zoomControlNew1.Size = new System.Drawing.Size(109, 22);
            this.zoomControlNew1.TabIndex = 9;
            this.zoomControlNew1.onZoomvalueChanged += new iFile.iFileCustom.UI.UserControls.CustomZoomControl.ZoomvalueChanged(this.zoomControlNew1_onZoomvalueChanged);
            // 
            // linkLabelGuidance
            // 
            this.linkLabelGuidance.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelGuidance.LinkColor = System.Drawing.Color.Black;
            this.linkLabelGuidance.Location = new System.Drawing.Point(0, 3);
            this.linkLabelGuidance.Name = "linkLabelGuidance";
            this.linkLabelGuidance.Size = new System.Drawing.Size(260, 21);
            this.linkLabelGuidance.TabIndex = 8;
            this.linkLabelGuidance.TabStop = true;
            this.linkLabelGuidance.Text = "Click here to see the latest guidance notes.";
            this.linkLabelGuidance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabelGuidance.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGuidance_LinkClicked);
            // 
            // labelGuidance
            // 
            this.labelGuidance.BackColor = System.Drawing.Color.Transparent;
            this.labelGuidance.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelGuidance.ForeColor = System.Drawing.Color.Black;
            this.labelGuidance.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.labelGuidance.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelGuidance.Location = new System.Drawing.Point(0, 2);
            this.labelGuidance.Name = "labelGuidance";
            this.labelGuidance.Size = new System.Drawing.Size(449, 25);
            this.labelGuidance.TabIndex = 9;
            this.labelGuidance.Text = "Guidance Notes";
            this.labelGuidance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGuidance.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // panelLabel
            // 
            this.panelLabel.BackColor = System.Drawing.Color.Transparent;
            this.panelLabel.BackgroundImage = global::iFile.Properties.Resources.Help_Window_Bar_1;
            this.panelLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelLabel.Controls.Add(this.dataGridViewLabels);
            this.panelLabel.Controls.Add(this.labelLab);
            this.panelLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLabel.Location = new System.Drawing.Point(10, 31);
            this.panelLabel.Name = "panelLabel";
            this.panelLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelLabel.Size = new System.Drawing.Size(449, 28);
            this.panelLabel.TabIndex = 5;
            // 
            // dataGridViewLabels
            // 
            this.dataGridViewLabels.AllowUserToAddRows = false;
            this.dataGridViewLabels.AllowUserToDeleteRows = false;
            this.dataGridViewLabels.AllowUserToResizeRows = false;
            this.dataGridViewLabels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewLabels.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle27.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLabels.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle27;
            this.dataGridViewLabels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLabels.ColumnHeadersVisible = false;
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle28.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle28.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle28.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle28.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle28.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLabels.DefaultCellStyle = dataGridViewCellStyle28;
            this.dataGridViewLabels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLabels.Location = new System.Drawing.Point(0, 28);
            this.dataGridViewLabels.Name = "dataGridViewLabels";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle29.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle29.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle29.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle29.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLabels.RowHeadersDefaultCellStyle = dataGridViewCellStyle29;
            this.dataGridViewLabels.RowHeadersVisible = false;
            this.dataGridViewLabels.RowHeadersWidth = 80;
            dataGridViewCellStyle30.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLabels.RowsDefaultCellStyle = dataGridViewCellStyle30;
            this.dataGridViewLabels.RowTemplate.Height = 120;
            this.dataGridViewLabels.Size = new System.Drawing.Size(449, 0);
            this.dataGridViewLabels.TabIndex = 2;
            // 
            // labelLab
            // 
            this.labelLab.BackColor = System.Drawing.Color.Transparent;
            this.labelLab.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLab.ForeColor = System.Drawing.Color.Black;
            this.labelLab.Image = global::iFile.Properties.Resources.bullet_arrow_down;
            this.labelLab.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelLab.Location = new System.Drawing.Point(0, 2);
            this.labelLab.Name = "labelLab";
            this.labelLab.Size = new System.Drawing.Size(449, 26);
            this.labelLab.TabIndex = 3;
            this.labelLab.Text = "Element Labels";
            this.labelLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLab.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // textBoxSelectedElement
            // 
            this.textBoxSelectedElement.BackColor = System.Drawing.Color.LightSteelBlue;
            this.textBoxSelectedElement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSelectedElement.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxSelectedElement.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSelectedElement.ForeColor = System.Drawing.Color.Black;
            this.textBoxSelectedElement.Location = new System.Drawing.Point(10, 10);
            this.textBoxSelectedElement.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.textBoxSelectedElement.Name = "textBoxSelectedElement";
            this.textBoxSelectedElement.ReadOnly = true;
            this.textBoxSelectedElement.Size = new System.Drawing.Size(449, 21);
            this.textBoxSelectedElement.TabIndex = 4;
            // 
            // FrmHelpWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(469, 472);
            this.Controls.Add(this.panelHelpWindow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmHelpWindow";
            this.Text = "HelpWindow";
            this.panelHelpWindow.ResumeLayout(false);
            this.panelHelpWindow.PerformLayout();
            this.panelLegend.ResumeLayout(false);
            this.pnlDimDom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgDimDom)).EndInit();
            this.panelReference.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRef)).EndInit();
            this.panelProperty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProp)).EndInit();
            this.panelSynonym.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSynonym)).EndInit();
            this.panelGuidance.ResumeLayout(false);
            this.paneltxtControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelLabel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLabels)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHelpWindow;
        private System.Windows.Forms.DataGridView dataGridViewLabels;
        private System.Windows.Forms.TextBox textBoxSelectedElement;
        private System.Windows.Forms.Panel panelLabel;
        private System.Windows.Forms.Label labelLab;
        private System.Windows.Forms.Panel panelSynonym;
        private System.Windows.Forms.DataGridView dataGridViewSynonym;
        private System.Windows.Forms.Label labelSyn;
        private System.Windows.Forms.Panel panelReference;
        private System.Windows.Forms.DataGridView dataGridViewRef;
        private System.Windows.Forms.Panel panelProperty;
        private System.Windows.Forms.DataGridView dataGridViewProp;
        private System.Windows.Forms.Label labelProp;
        private System.Windows.Forms.Panel panelGuidance;
        private System.Windows.Forms.LinkLabel linkLabelGuidance;
        private System.Windows.Forms.Label labelGuidance;
        private System.Windows.Forms.Panel panel1;
        private TXTextControl.TextControl textControlGuidance;
        private System.Windows.Forms.Label labelRef;
        private System.Windows.Forms.Panel paneltxtControl;
        private iFile.iFileCustom.UI.UserControls.CustomZoomControl zoomControlNew1;
        private System.Windows.Forms.Panel pnlDimDom;
        private System.Windows.Forms.DataGridView dgDimDom;
        private System.Windows.Forms.Label lblDimDom;
        private System.Windows.Forms.Panel panelLegend;
        private System.Windows.Forms.Panel pnlLegendPic;
        private System.Windows.Forms.Label labelLegend;

        #region variable declaration

        public static FrmHelpWindow formObject = null;

        public int countLoad;

        Microsoft.Office.Interop.Excel.Worksheet ws;
        Core.Classes.SheetEditorBL sheetBL;
        Core.Classes.SheetDetails sheetDt;
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
            public int Width { get { return Right - Left; } }
            public int Height { get { return Bottom - Top; } }
        }
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern bool GetUpdateRect(IntPtr hWnd, ref RECT rect, bool bErase);
        public static bool IsControlVisibleToUser(Control control)
        {
            control.Invalidate();
            var rect = control.Bounds;
            RECT wRect = new RECT { Left = rect.Left, Right = rect.Right, Top = rect.Top, Bottom = rect.Bottom };
            // user32's GetUpdateRect is not there under Mono: the invalidated control has a region to repaint exactly when
            // it shows on a window, which Visible (the control and its parents) with a top-level window tells.
            var isVisible = control.Visible && control.TopLevelControl != null;
            return isVisible;
        }
        public int lastsize;
        #endregion

        #region Collapse All Panels except elements details panel
        private void CollapseAllPanel()
        {
            if (dataGridViewProp.RowCount > 0)
            {
                dataGridViewProp.DataSource = null;
            }
            if (dataGridViewLabels.RowCount > 0)
            {
                dataGridViewLabels.DataSource = null;
            }
            if (dataGridViewRef.RowCount > 0)
            {
                dataGridViewRef.DataSource = null;
            }
            if (dataGridViewSynonym.RowCount > 0)
            {
                dataGridViewSynonym.DataSource = null;
            }
            if (dgDimDom.RowCount > 0)
            {
                dgDimDom.DataSource = null;
            }
            labelLab.Parent.Tag = "Open";
            labelProp.Parent.Tag = "Open";
            labelRef.Parent.Tag = "Open";
            labelSyn.Parent.Tag = "Open";
            labelLegend.Parent.Tag = "Open";
            lblDimDom.Parent.Tag = "Open";
            panelToggle_Click(labelLab, null);
            panelToggle_Click(labelProp, null);
            panelToggle_Click(labelRef, null);
            panelToggle_Click(labelSyn, null);
            panelToggle_Click(labelLegend, null);
            panelToggle_Click(lblDimDom, null);
            if (!string.IsNullOrEmpty(textControlGuidance.Text)) { textControlGuidance.Text = ""; }
            textBoxSelectedElement.Text = string.Empty;
        }
        #endregion

        #region ws_SelectionChange Function
        /// <summary>
        /// ws_SelectionChange Function
        /// </summary>
        /// <param name="Target"></param>
        private void ws_SelectionChange(Microsoft.Office.Interop.Excel.Range Target)
        {
            try
            {
                if (Core.Classes.CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane)
                {
                    if (Core.Classes.CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                    {
                        UserControls.StandardToolBox standardToolBox = Core.Classes.CommonData._WORKBOOK.ActionsPane.Controls[0] as UserControls.StandardToolBox;
                        if (standardToolBox != null)
                        {
                            Panel panel = standardToolBox.Controls.Find("PanelContainer", true)[0] as Panel;
                            if (Convert.ToString(panel.Tag) == "Help")
                            {
                                LoadElementDetails();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ApplicationLog.WriteLog(ex);
                Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
        #endregion

        #region LoadElementDetails Function
        /// <summary>
        /// LoadElementDetails Function
        /// </summary>
        public void LoadElementDetails()
        {
            TaxonomyLoader.TaxonomyManaging taxManaging = new TaxonomyLoader.TaxonomyManaging();
            textBoxSelectedElement.Text = string.Empty;
            bool areSheetAndActiveNameEqual = (ws != null && sheetDt != null && !string.IsNullOrEmpty(sheetDt.SheetName) && !string.IsNullOrEmpty(Convert.ToString(ws.Name))) ? sheetDt.SheetName.Equals(Convert.ToString(ws.Name)) : true;
            if (!areSheetAndActiveNameEqual)
                sheetDt = sheetBL.GetSheetDetails(ws.Name, false, false);
            else if (sheetDt == null)
                sheetDt = sheetBL.GetSheetDetails(ws.Name, false, false);

            //Primary Element Details Start
            if (ws != null && !string.IsNullOrEmpty(sheetDt.ExtendedLink))
            {
                Core.Classes.PrimaryElement prmElement = GetPrimaryTagAndLabel(ws);
                if (prmElement != null && prmElement.ElHref != null)
                {
                    SetElementDetails(prmElement);
                }
                else
                {
                    if (dataGridViewProp.RowCount > 0)
                    {
                        CollapseAllPanel();
                    }

                    #region under other PlaceHolder
                    //code below gets the details about under other 
                    string actPHRow = string.Empty;
                    int actPHCol = 0;
                    Core.Classes.Placeholder selPlaceholder = null;
                    Core.Classes.LayoutDetails selLayoutDetails = null;
                    Core.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref actPHRow, ref actPHCol, ref selPlaceholder, ref selLayoutDetails);
                    if (selLayoutDetails != null && selPlaceholder != null && selPlaceholder.PlaceholderId == "#DOM#")
                    {
                        string[] dimensionhcywithdom = System.Text.RegularExpressions.Regex.Split(selLayoutDetails.GetHycDimensionForDomainPlaceholder(selPlaceholder, ref ws), Core.Classes.DomainElement.S_HycDimDom);
                        string dimhref = dimensionhcywithdom.Length > 1 ? dimensionhcywithdom[1] : dimensionhcywithdom[0];
                        TaxonomyLoader.XsdElement eleDetail = taxManaging.GetElementDetailByHref(dimhref);
                        if (String.IsNullOrEmpty(eleDetail.TypedDomainRef))
                        {
                            List<Core.Classes.DomainElement> lstDomainEle;
                            Core.Classes.DomainElement selectedDomainEle = null;
                            if (selLayoutDetails.IsPlaceholderVertical(selPlaceholder))
                            {
                                lstDomainEle = Core.Classes.DomainElement.GetDomainList(Convert.ToString(ws.Range[selLayoutDetails.GetLeftDomainCol() + actPHCol].Value2));
                                selectedDomainEle = lstDomainEle.Find(p => p.DimHref == dimhref);
                            }
                            else if (selLayoutDetails.IsPlaceholderHorizontal(selPlaceholder))
                            {
                                lstDomainEle = Core.Classes.DomainElement.GetDomainList(Convert.ToString(ws.Range[actPHRow + selLayoutDetails.GetTopDomainRow()].Value2));
                                selectedDomainEle = lstDomainEle.Find(p => p.DimHref == dimhref);
                            }
                            if (selectedDomainEle != null && !String.IsNullOrEmpty(selectedDomainEle.DimHref) && !string.IsNullOrEmpty(selectedDomainEle.DomHref))
                            {
                                string labelValue = taxManaging.GetLabelValue(selectedDomainEle.DomHref, "http://www.xbrl.org/2003/role/label");
                                List<iFile.iFileCustom.Classes.ElementReferences> lstEleRef = new List<iFile.iFileCustom.Classes.ElementReferences>();
                                lstEleRef.AddRange(Utility.ActionHelpTab.GetElementReferences(selectedDomainEle.DomHref.ElementId(), labelValue));
                                dataGridViewRef.DataSource = lstEleRef;
                                dataGridViewRef.ReadOnly = true;
                                if (lstEleRef.Count == 0)
                                {
                                    panelReference.Tag = "Open";
                                }
                                else
                                {
                                    panelReference.Tag = "Close";
                                }
                                panelToggle_Click(labelRef, null);

                                List<iFile.iFileCustom.Classes.ElementLabels> lstEleLabel = new List<iFile.iFileCustom.Classes.ElementLabels>();
                                lstEleLabel.AddRange(Utility.ActionHelpTab.GetElementLabel(selectedDomainEle.DomHref.ElementId(), labelValue));
                                dataGridViewLabels.DataSource = lstEleLabel;
                                dataGridViewLabels.ReadOnly = true;
                                if (lstEleLabel.Count == 0)
                                {
                                    panelLabel.Tag = "Open";
                                }
                                else
                                {
                                    panelLabel.Tag = "Close";
                                }
                                panelToggle_Click(labelLab, null);
                            }
                        }
                    }
                    #endregion
                }
            }
            else
            {
                if (dataGridViewProp.RowCount > 0)
                {
                    CollapseAllPanel();
                }
                else
                {
                    CollapseAllPanel();
                }
            }
            //Primary Element Details End

            try
            {
                //Legend Section
                string actPHCol1 = string.Empty;
                int actPHRow1 = 0;
                Core.Classes.Placeholder selPlaceholder1 = null;
                Core.Classes.LayoutDetails selLayoutDetails1 = null;
                Core.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref actPHCol1, ref actPHRow1, ref selPlaceholder1, ref selLayoutDetails1);
                if (selLayoutDetails1 != null && selPlaceholder1 != null)
                {
                    Microsoft.Office.Interop.Excel.Range tempActiveCellWithOffset = ws.Range[actPHCol1 + actPHRow1] as Microsoft.Office.Interop.Excel.Range;
                    string strOutLegendValue = string.Empty;

                    if (selPlaceholder1.PlaceholderId == "#TABLE#") //for Intricate Formula Placeholder
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(tempActiveCellWithOffset.Formula)) && Convert.ToString(tempActiveCellWithOffset.Formula).StartsWith("="))
                        {
                            strOutLegendValue = Convert.ToString(tempActiveCellWithOffset.Formula);
                        }
                        else
                        {
                            strOutLegendValue = Convert.ToString(tempActiveCellWithOffset.Value2);
                        }
                    }
                    else if (selPlaceholder1.PlaceholderId == "#STDTENDTDATE#" || selPlaceholder1.PlaceholderId == "#UNITSCALE#") // for date, unit scale placeholder
                    {
                        strOutLegendValue = Convert.ToString(tempActiveCellWithOffset.Value2);
                    }

                    if (!string.IsNullOrEmpty(strOutLegendValue))
                    {
                        textBoxSelectedElement.Text += "(value: " + strOutLegendValue + ")";
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ApplicationLog.WriteLog(ex);
            }
        }
        #endregion

        #region GetPrimaryTagAndLabel
        private Core.Classes.PrimaryElement GetPrimaryTagAndLabel(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range activeCell = ws.Application.ActiveCell;
                Core.Classes.SheetDetails sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true);

                Core.Classes.Placeholder primaryPlaceholderSoughtByActionPane = null; Core.Classes.Placeholder domainPlaceholderSoughtByActionPane = null;
                foreach (Core.Classes.LayoutDetails ld2 in sheetDt.Layouts)
                {
                    primaryPlaceholderSoughtByActionPane = null; domainPlaceholderSoughtByActionPane = null;
                    foreach (Core.Classes.Placeholder ph in ld2.Placeholders)
                    {
                        if (ph.PlaceholderId == "#PRIM#")
                        {
                            primaryPlaceholderSoughtByActionPane = ph;
                        }
                        if (ph.PlaceholderId == "#DOM#")
                        {
                            domainPlaceholderSoughtByActionPane = ph;
                        }
                    }

                    Core.Classes.LayoutDetails ld1 = ld2;
                    if (primaryPlaceholderSoughtByActionPane != null && primaryPlaceholderSoughtByActionPane.StartCol.Asc() <= activeCell.Column && primaryPlaceholderSoughtByActionPane.EndCol.Asc() >= activeCell.Column && primaryPlaceholderSoughtByActionPane.StartRow <= activeCell.Row && primaryPlaceholderSoughtByActionPane.EndRow >= activeCell.Row)
                    {
                        return Core.Classes.GetPlaceholderValue.GetPrimaryElementForCell(activeCell.Column.Chr(), activeCell.Row, ref ws, ref ld1, primaryPlaceholderSoughtByActionPane, true);
                    }

                    #region under other
                    Core.Classes.Placeholder selPlaceholder = null;
                    Core.Classes.LayoutDetails selLayoutDetails = null;
                    string strActiveCellRow = "";
                    int intActiveCellColumn = 0;
                    Core.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref strActiveCellRow, ref intActiveCellColumn, ref selPlaceholder, ref selLayoutDetails);
                    if (selLayoutDetails != null)
                    {
                        return Core.Classes.GetPlaceholderValue.GetPrimaryElementForCell(strActiveCellRow, intActiveCellColumn, ref ws, ref selLayoutDetails, null, true);
                    }
                    #endregion

                    if (domainPlaceholderSoughtByActionPane != null && domainPlaceholderSoughtByActionPane.StartCol.Asc() <= activeCell.Column && domainPlaceholderSoughtByActionPane.EndCol.Asc() >= activeCell.Column && domainPlaceholderSoughtByActionPane.StartRow <= activeCell.Row && domainPlaceholderSoughtByActionPane.EndRow >= activeCell.Row)
                    {
                        string eleValue = string.Empty;
                        Core.Classes.DomainElement domEle = Core.Classes.GetPlaceholderValue.GetDomainElementForCell(activeCell.Column.Chr(), activeCell.Row, ws, ld2);
                        if (domEle != null && !string.IsNullOrEmpty(domEle.DomHref))
                        {
                            TaxonomyLoader.TaxonomyManaging taxManaging = new TaxonomyLoader.TaxonomyManaging();
                            TaxonomyLoader.XsdElement labelvalue = taxManaging.GetElementDetailByHref(domEle.DomHref, ref eleValue);
                            return new Core.Classes.PrimaryElement() { LabelValue = Convert.ToString(ws.Range[activeCell.Column.Chr() + activeCell.Row].Value2), ElHref = domEle.DomHref };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ApplicationLog.WriteLog(ex);
                Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
            return new Core.Classes.PrimaryElement();
        }
        #endregion

        #region SetElementDetails
        public void SetElementDetails(Core.Classes.PrimaryElement prmElement)
        {
            string elementId = prmElement.ElHref.ElementId();
            if (!string.IsNullOrEmpty(elementId))
            {
                string labelValue = prmElement.LabelValue;
                bool isIntricateFormula = false;
                Microsoft.Office.Interop.Excel.Range tempActiveCellWithOffset = Core.Classes.CommonData._WORKBOOK.Application.ActiveCell;
                if (Convert.ToString(tempActiveCellWithOffset.Value2).EndsWith("[i]"))
                {
                    isIntricateFormula = true;
                }
                textBoxSelectedElement.Text = labelValue;
                Utility.ActionHelpTab actionHelpTab = new Utility.ActionHelpTab(elementId, labelValue);

                if (!string.IsNullOrEmpty(elementId))
                {
                    actionHelpTab.CreateHelpTabObject();
                }

                dataGridViewLabels.DataSource = null;
                dataGridViewProp.DataSource = null;
                dataGridViewRef.DataSource = null;
                dataGridViewSynonym.DataSource = null;
                dgDimDom.DataSource = null;
                dataGridViewLabels.DataSource = actionHelpTab.helpTabObject.ElementLabel;
                dataGridViewLabels.ReadOnly = true;
                if (actionHelpTab.helpTabObject.ElementLabel.Count == 0 || isIntricateFormula)
                {
                    panelLabel.Tag = "Open";
                }
                else
                {
                    panelLabel.Tag = "Close";
                }
                panelToggle_Click(labelLab, null);

                dataGridViewRef.DataSource = actionHelpTab.helpTabObject.ElementReference;
                dataGridViewRef.ReadOnly = true;
                if (actionHelpTab.helpTabObject.ElementReference.Count == 0 || isIntricateFormula)
                {
                    panelReference.Tag = "Open";
                }
                else
                {
                    panelReference.Tag = "Close";
                }
                panelToggle_Click(labelRef, null);

                dataGridViewProp.DataSource = actionHelpTab.helpTabObject.ElementProperty;
                dataGridViewProp.ReadOnly = true;
                if (actionHelpTab.helpTabObject.ElementProperty.Count == 0 || isIntricateFormula)
                {
                    panelProperty.Tag = "Open";
                }
                else
                {
                    panelProperty.Tag = "Close";
                }
                panelToggle_Click(labelProp, null);

                dataGridViewSynonym.DataSource = actionHelpTab.helpTabObject.Synonyms.ToArray();
                dataGridViewSynonym.ReadOnly = true;
                if (actionHelpTab.helpTabObject.Synonyms.Count == 0 || isIntricateFormula)
                {
                    panelSynonym.Tag = "Open";
                }
                else
                {
                    panelSynonym.Tag = "Close";
                }
                panelToggle_Click(labelSyn, null);

                if (!isIntricateFormula)
                {
                    panelLegend.Tag = "Close";
                }
                else
                {
                    panelLegend.Tag = "Open";
                }
                panelToggle_Click(labelLegend, null);

                try
                {
                    readHtmlDoc(elementId, labelValue, prmElement.LabelRole);
                    panelGuidance.Tag = "Close";
                    panelToggle_Click(labelGuidance, null);
                }
                catch
                {
                    countLoad = 1;
                }

                //Dimension Domain
                dgDimDom.DataSource = actionHelpTab.helpTabObject.lstDimensionDomain;
                dgDimDom.ReadOnly = true;
                if (actionHelpTab.helpTabObject.lstDimensionDomain.Count == 0 || isIntricateFormula)
                {
                    pnlDimDom.Tag = "Open";
                }
                else
                {
                    pnlDimDom.Tag = "Close";
                }
                panelToggle_Click(lblDimDom, null);
            }
        }
        #endregion

        #region setDoubleBuffer
        private static void setDoubleBuffer(Control ctrl, bool IsDoubleBuffered)
        {
            // Set or clear the DoubleBuffered property
            // of a control using reflection to access a
            // protected property

            try
            {
                typeof(Control).InvokeMember("DoubleBuffered",
                        System.Reflection.BindingFlags.SetProperty |
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic,
                        null, ctrl, new object[] { IsDoubleBuffered });
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion

        private void panelToggle_Click(object sender, EventArgs e)
        {
            try
            {
                Utility.ActionToggleControl ats = new Utility.ActionToggleControl();
                if (sender.GetType().Equals(typeof(Label)))
                {
                    if (sender is Label && (sender as Label).Equals(labelLegend) && (sender as Label).Tag == null)
                    {
                        if (panelLegend.Tag == null)
                        {
                            panelLegend.Tag = "Close";
                        }
                    }
                    ats.TogglePanel(sender as Label);
                }
                ats = null;
            }
            catch (Exception ex)
            {
                Utility.ApplicationLog.WriteLog(ex);
                Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        public void readHtmlDoc(string eleId, string labelValue, string labelRole)
        {
            string presArcRole = TaxonomyLoader.TaxonomyManaging._DTS.EntryPath;
            TaxonomyLoader.TaxonomyManaging taxManag = new TaxonomyLoader.TaxonomyManaging();
            var extld = taxManag.GetExtendedLinkByPresRoleUri(sheetDt.ExtendedLink);
            presArcRole = System.IO.Path.GetFileNameWithoutExtension(presArcRole);
            string folderName = extld.Title.Substring(0, extld.Title.IndexOf(']') + 1);

            if (!string.IsNullOrEmpty(labelRole))
            {
                if (labelRole.ElrPart() == "label")
                {
                    labelRole = "standard label";
                }
                else
                {
                    labelRole = labelRole.ElrPart();
                }
            }

            iFile.iFileCore.Classes.GuidanceNotesMapping guidanceNotesMapping = new iFile.iFileCore.Classes.GuidanceNotesMapping();
            string strGuidanceNotesFilePath = guidanceNotesMapping.GetFileName(eleId, folderName, labelRole);
            string stemp = "";

            if (!eleId.Contains(".html"))
                eleId = strGuidanceNotesFilePath + ".html";

            string folderPath = iFile.iFileCore.Classes.CommonData.FolderSettingsPath + "GuidanceNotes\\" + presArcRole;
            string filePath = folderPath + "\\" + eleId;

            if (!System.IO.Directory.Exists(folderPath)) //if filer folder is not there
            {
                System.IO.Directory.CreateDirectory(folderPath); //create filer folder
            }

            //read html file content and load in TXControl
            if (System.IO.File.Exists(filePath))
            {
                System.IO.FileStream fs = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                FileInfo fi = new FileInfo(filePath);
                Byte[] b = new Byte[1024];

                // Showing last updated date
                DateTime lastUpdateDate = fi.LastWriteTime;
                string updatedDate = lastUpdateDate.ToLongDateString();
                stemp = "<p align=right>Last updated as on : " + updatedDate + "</p>" + "<p align=left style='background-color:Black;color:White'>" + labelValue + "</p>";

                UTF8Encoding temp = new UTF8Encoding(true);

                int bytesRead;
                while ((bytesRead = fs.Read(b, 0, b.Length)) > 0)
                {
                    stemp = stemp + temp.GetString(b, 0, bytesRead);
                }
                fs.Close();
            }
            else
            {
                if (labelValue.StartsWith("*"))
                {
                    labelValue = labelValue.Substring(1);
                }
                stemp = "<p style=\"font-family:'Microsoft Sans Serif';font-size:19px\"> Guidance Notes is not available for '" + labelValue + "'</p>";
            }
            textControlGuidance.Refresh();
            textControlGuidance.Load(stemp, TXTextControl.StringStreamType.HTMLFormat);
            resizeFontSize(lastsize);
        }

        public static bool isConnected()
        {
            try
            {
                string target = "www.google.com";
                System.Net.IPAddress[] curIPHost = System.Net.Dns.GetHostAddresses(target);

                if (curIPHost[0].ToString().Length > 6)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        public static bool isFileNotFound(string url)
        {
            System.Net.HttpWebResponse response = null;
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Method = "HEAD";
            request.Timeout = 10000;
            try
            {
                response = (System.Net.HttpWebResponse)request.GetResponse();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Don't forget to close your response.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        private void linkLabelGuidance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Core.Classes.PrimaryElement prmElement = GetPrimaryTagAndLabel(ws);
                if (prmElement.ElHref != null)
                {
                    //Get Element Id
                    TaxonomyLoader.TaxonomyManaging taxManaging = new TaxonomyLoader.TaxonomyManaging();
                    var extld = taxManaging.GetExtendedLinkByPresRoleUri(sheetDt.ExtendedLink);

                    string[] eleDetail = prmElement.ElHref.Split('#');
                    string elementId = eleDetail[1];

                    string folderName = extld.Title.Substring(0, extld.Title.IndexOf(']') + 1);

                    string labelRole = "";

                    if (!string.IsNullOrEmpty(prmElement.LabelRole))
                    {
                        if (prmElement.LabelRole.ElrPart() == "label")
                        {
                            labelRole = "standard label";
                        }
                        else
                        {
                            labelRole = prmElement.LabelRole.ElrPart();
                        }
                    }

                    iFile.iFileCore.Classes.GuidanceNotesMapping guidanceNotesMapping = new iFile.iFileCore.Classes.GuidanceNotesMapping();
                    string strGuidanceNotesFilePath = guidanceNotesMapping.GetFileName(elementId, folderName, labelRole);
                    string stemp = strGuidanceNotesFilePath + ".html";

                    string presArcRole = TaxonomyLoader.TaxonomyManaging._DTS.EntryPath;
                    presArcRole = System.IO.Path.GetFileNameWithoutExtension(presArcRole);

                    if (isConnected() == true)
                    {
                        string strFolderPath = iFile.iFileCore.Classes.CommonData.FolderSettingsPath + "GuidanceNotes\\" + presArcRole;
                        string strServerFilePath = System.Configuration.ConfigurationManager.AppSettings["ServerFilePath"];
                        string downloadUrl = strServerFilePath + "taxonomy=" + presArcRole + "&element=" + stemp;

                        if (!System.IO.Directory.Exists(strFolderPath)) //if filer folder is not there
                        {
                            System.IO.Directory.CreateDirectory(strFolderPath); //create filer folder
                        }
                        bool blFileCheck = isFileNotFound(downloadUrl);
                        if (blFileCheck == true)
                        {
                            string strSystemDefaultBrowser = GetSystemDefaultBrowser();
                            System.Diagnostics.Process.Start(strSystemDefaultBrowser, downloadUrl);
                            readHtmlDoc(elementId, prmElement.LabelValue, prmElement.LabelRole);
                        }
                        else
                        {
                            string htmlFileNotFoundPath = strFolderPath + "\\" + "FileNotFound.html";
                            if (System.IO.File.Exists(htmlFileNotFoundPath))
                            {
                                System.IO.File.Delete(htmlFileNotFoundPath);
                            }
                            string labelvalue = prmElement.LabelValue;
                            if (labelvalue.StartsWith("*"))
                            {
                                labelvalue = labelvalue.Substring(1);
                            }

                            using (FileStream fs = File.Create(htmlFileNotFoundPath))
                            {
                                Byte[] title = new UTF8Encoding(true).GetBytes("Guidance Notes is not available for '" + labelvalue + "'");
                                fs.Write(title, 0, title.Length);
                                fs.Close();
                            }
                            showInBrowser(@"FileNotFound.html");
                        }
                    }
                    else
                    {
                        // This condition will work when user is not connected to the server
                        string serverFilePath = System.Configuration.ConfigurationManager.AppSettings["ServerFilePath"] + presArcRole + "/";
                        string downloadUrl = serverFilePath + stemp;
                        System.Diagnostics.Process.Start(downloadUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ApplicationLog.WriteLog(ex);
                Utility.MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        public void showInBrowser(string eleId)
        {
            if (!eleId.Contains(".html"))
                eleId = eleId + ".html";

            string taxonomyName = TaxonomyLoader.TaxonomyManaging._DTS.EntryPath;
            int lastIndexOflash = taxonomyName.LastIndexOf('\\');
            taxonomyName = taxonomyName.Substring(lastIndexOflash + 1, taxonomyName.Length - lastIndexOflash - 5);
            try
            {
                string folderPath = iFile.iFileCore.Classes.CommonData.FolderSettingsPath + @"GuidanceNotes\" + taxonomyName;
                string filePath = folderPath + "\\" + eleId;

                if (!System.IO.Directory.Exists(folderPath)) //if filer folder is not there
                {
                    System.IO.Directory.CreateDirectory(folderPath); //create filer folder
                }

                if (System.IO.File.Exists(filePath))
                {
                    System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace(@"file:\", "").Replace("/", @"\") + @"\iFile\Conf\GuidanceNotes\" + taxonomyName + @"\" + eleId);
                }
            }
            catch
            {
                string systemDefaultBrowser = GetSystemDefaultBrowser();
                if (!string.IsNullOrEmpty(systemDefaultBrowser))
                {
                    string filePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace(@"file:\", "").Replace("/", @"\") + @"\iFile\Conf\GuidanceNotes\" + taxonomyName + @"\" + eleId;
                    filePath = "\"" + filePath + "\"";
                    System.Diagnostics.Process.Start(systemDefaultBrowser, filePath);
                }
                else
                {
                    Utility.MsgBox.Show(MessageResource.GEN_13, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }

        public void resizeFontSize(int value)
        {
            int SelStart = textControlGuidance.Selection.Start;
            int SelLength = textControlGuidance.Selection.Length;

            TXTextControl.Selection sel = new TXTextControl.Selection();
            sel.FontSize = textControlGuidance.Selection.FontSize; ;

            textControlGuidance.SelectAll();
            double num = Convert.ToDouble(value);
            sel.FontSize = Convert.ToInt32(178.0 * (1.0 + (num / 100.0)));
            textControlGuidance.Selection = sel;

            textControlGuidance.ParagraphFormat.LeftIndent = 400;
            textControlGuidance.Selection.Start = SelStart;
            textControlGuidance.Selection.Length = SelLength;
        }

        private void zoomControlNew1_onZoomvalueChanged(int value)
        {
            if (textControlGuidance.Text != "")
            {
                resizeFontSize(value);
                lastsize = value;
            }
        }

        /// <summary>
        /// Loads the guidance notes of the primary element that applies to the active cell.
        /// </summary>
        public void CheckAndSetGuidanceNotes()
        {
            Microsoft.Office.Interop.Excel.Worksheet Ws = Core.Classes.CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            Microsoft.Office.Interop.Excel.Range ActiveCellWithOffset = Core.Classes.CommonData._WORKBOOK.Application.ActiveCell;
            bool isIntricateFormula = false;
            if (Convert.ToString(ActiveCellWithOffset.Value2).EndsWith("[i]")) isIntricateFormula = true;
            if (!isIntricateFormula)
            {
                Core.Classes.Placeholder selectedPlaceholder = null;
                Core.Classes.LayoutDetails selLayoutDetailsToCheckPlaceholder = null;
                string strActiveCellRow = "";
                int intActiveCellColumn = 0;
                Core.UI.UserControls.Toolbox.GetPlaceholderLayoutForActiveCell(ref strActiveCellRow, ref intActiveCellColumn, ref selectedPlaceholder, ref selLayoutDetailsToCheckPlaceholder);
                if (selLayoutDetailsToCheckPlaceholder == null) return;
                Core.Classes.Placeholder primaryPlaceholderSoughtByActionPane = selLayoutDetailsToCheckPlaceholder.GetPrecedencePlaceholder("#PRIM#");
                if (selLayoutDetailsToCheckPlaceholder.IsPlaceholderVertical(primaryPlaceholderSoughtByActionPane))
                {
                    Core.Classes.PrimaryElement primaryElement = Core.Classes.GetPlaceholderValue.GetPrimaryElementForCell(primaryPlaceholderSoughtByActionPane.StartCol, ActiveCellWithOffset.Row, ref Ws, ref selLayoutDetailsToCheckPlaceholder, primaryPlaceholderSoughtByActionPane, true);
                    try
                    {
                        panelGuidance.Tag = "Close";
                        panelToggle_Click(labelGuidance, null);
                        readHtmlDoc(Core.Classes.ExtensionMethods.ElementId(primaryElement.ElHref), primaryElement.LabelValue, primaryElement.LabelRole);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    Core.Classes.PrimaryElement primaryElement = Core.Classes.GetPlaceholderValue.GetPrimaryElementForCell(ActiveCellWithOffset.Column.Chr(), primaryPlaceholderSoughtByActionPane.StartRow, ref Ws, ref selLayoutDetailsToCheckPlaceholder, primaryPlaceholderSoughtByActionPane, true);
                    try
                    {
                        panelGuidance.Tag = "Close";
                        panelToggle_Click(labelGuidance, null);
                        readHtmlDoc(Core.Classes.ExtensionMethods.ElementId(primaryElement.ElHref), primaryElement.LabelValue, primaryElement.LabelRole);
                    }
                    catch
                    {
                    }
                }
                labelLab.Parent.Tag = "Open";
                labelProp.Parent.Tag = "Open";
                labelRef.Parent.Tag = "Open";
                labelSyn.Parent.Tag = "Open";
                labelLegend.Parent.Tag = "Open";
                panelToggle_Click(labelLab, null);
                panelToggle_Click(labelProp, null);
                panelToggle_Click(labelRef, null);
                panelToggle_Click(labelSyn, null);
                panelToggle_Click(labelLegend, null);
            }
        }

        private void textControlGuidance_MouseClick(object sender, MouseEventArgs e)
        {
            string presArcRole = TaxonomyLoader.TaxonomyManaging._DTS.EntryPath;
            try
            {
                presArcRole = System.IO.Path.GetFileNameWithoutExtension(presArcRole);
                Color temp = this.textControlGuidance.Selection.ForeColor;
                string hasValue = temp.Name.ToString();
                if (hasValue == "ff0000ff")
                {
                    string strFolderPath = iFile.iFileCore.Classes.CommonData.FolderSettingsPath + "GuidanceNotes\\" + presArcRole;
                    string strFilePath = strFolderPath + "\\" + "SSA_570.html";
                    if (isConnected() == true)
                    {
                        string strServerFilePath = System.Configuration.ConfigurationManager.AppSettings["ServerFilePath"];
                        string downloadUrl = strServerFilePath + "taxonomy=" + presArcRole + "&element=" + "SSA_570" + ".html";
                        if (!System.IO.Directory.Exists(strFolderPath)) //if filer folder is not there
                        {
                            System.IO.Directory.CreateDirectory(strFolderPath); //create filer folder
                        }

                        bool blFileCheck = isFileNotFound(downloadUrl);
                        if (blFileCheck == true)
                        {
                            string strSystemDefaultBrowser = GetSystemDefaultBrowser();
                            System.Diagnostics.Process.Start(strSystemDefaultBrowser, downloadUrl);
                        }
                    }
                    else
                    {
                        if (System.IO.File.Exists(strFilePath))
                        {
                            System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace(@"file:\", "").Replace("/", @"\") + @"\iFile\Conf\GuidanceNotes\" + presArcRole + "\\" + "SSA_570" + ".html");
                        }
                        else
                        {
                            string htmlFileNotFoundPath = strFolderPath + "\\" + "FileNotFound.html";
                            if (System.IO.File.Exists(htmlFileNotFoundPath))
                            {
                                System.IO.File.Delete(htmlFileNotFoundPath);
                            }
                            string labelvalue = "SSA_570.html".Split('.')[0];
                            if (labelvalue.StartsWith("*"))
                            {
                                labelvalue = labelvalue.Substring(1);
                            }
                            using (FileStream fs = File.Create(htmlFileNotFoundPath))
                            {
                                Byte[] title = new UTF8Encoding(true).GetBytes("Guidance Notes is not available for '" + labelvalue + "'");
                                fs.Write(title, 0, title.Length);
                                fs.Close();
                            }
                            showInBrowser(@"FileNotFound.html");
                        }
                    }
                }
            }
            catch
            {
                string systemDefaultBrowser = GetSystemDefaultBrowser();
                if (!string.IsNullOrEmpty(systemDefaultBrowser))
                {
                    string filePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).Replace(@"file:\", "").Replace("/", @"\") + @"\iFile\Conf\GuidanceNotes\" + presArcRole + "\\" + "SSA_570" + ".html";
                    filePath = "\"" + filePath + "\"";
                    System.Diagnostics.Process.Start(systemDefaultBrowser, filePath);
                }
                else
                {
                    Utility.MsgBox.Show(MessageResource.GEN_13, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Returns the path to the executable of the web browser currently selected as the default.
        /// </summary>        
        internal string GetSystemDefaultBrowser()
        {
            string name = string.Empty;
            Microsoft.Win32.RegistryKey regKey = null;

            try
            {
                //set the registry key we want to open
                regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("HTTP\\\\shell\\\\open\\\\command", false);

                //get rid of the enclosing quotes
                name = regKey.GetValue(null).ToString().ToLower().Replace("" + '\"' + "", "");

                //check to see if the value ends with .exe (this way we can remove any command line arguments)
                if (!name.EndsWith("exe"))
                    //get rid of all command line arguments (anything after the .exe must go)
                    name = name.Substring(0, name.LastIndexOf(".exe") + 4);

            }
            catch
            {
            }
            finally
            {
                //check and see if the key is still open, if so
                //then close it
                if (regKey != null)
                    regKey.Close();
            }

            return name;
        }


    }
}
