/*
 * Shows a scrollable grid of tiles, each a rounded button above a text label; the button shows a
 * scaled image, or the first letters of its caption when the image is null. Callers fill two
 * parallel lists with AddImageAndText and then call DrawImages, which disposes the previous
 * controls and rebuilds one page of at most 100 tiles. On pages that need them, previous and next
 * buttons take grid slots just as tiles do. GetTopLeftPositions turns a 1-based slot into
 * coordinates using a column count derived from the current width, and resizing redraws the
 * current page. Clicking a tile stores its 0-based position in the whole list and raises
 * TileClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace VELVETRO
{
    public partial class OUCImagesList : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Carries no data; handlers read ClickedTileIndex, which is set just before the event is
        /// raised.
        /// </summary>
        public event EventHandler TileClicked;

        private int pTileWidth = 62;
        private int pPictureHeight = 60;
        private int pLabelHeight = 62;
        private int pHorizontalSpacing = 10;
        private int pVerticalSpacing = 10;
        /// <summary>
        /// 0-based index of the last clicked tile across all pages, parsed from the clicked
        /// control's name; it stays -1 until the first click.
        /// </summary>
        private int pTileIndex = -1;
        private Color pLabelForeColor = Color.White; 

        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int ClickedTileIndex { get { return pTileIndex; } }

        /// <summary>
        /// AddImageAndText keeps these in step, so index n in both lists describes the same tile.
        /// </summary>
        List<Image> ImagesList = new List<Image>();
        List<string> StringsList = new List<string>();

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();


        /// <summary>
        /// The size setters clamp to minimums (20 for tile width and picture height, 40 for label
        /// height, 5 for spacing) and do not redraw. New values take effect on the next DrawImages
        /// or resize.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int TileWidth 
        {
            get { return pTileWidth; }
            set { if (value < 20) pTileWidth = 20; else pTileWidth = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int PictureHeight 
        {
            get { return pPictureHeight; }
            set { if (value < 20) pPictureHeight = 20; else pPictureHeight = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int LabelHeight 
        {
            get { return pLabelHeight; }
            set { if (value < 40) pLabelHeight = 40; else pLabelHeight = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int HorizontalSpacing 
        {
            get { return pHorizontalSpacing; }
            set { if (value < 5) pHorizontalSpacing = 5; else pHorizontalSpacing = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int VerticalSpacing 
        {
            get { return pVerticalSpacing; }
            set { if (value < 5) pVerticalSpacing = 5; else pVerticalSpacing = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Always), Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color LabelForeColor
        {
            get { return pLabelForeColor; }
            set { pLabelForeColor = value; }
        }

        public int CurrentPage = 1;
        /// <summary>
        /// Computed only when page 1 is drawn; draws of later pages reuse the value from the most
        /// recent page-1 draw.
        /// </summary>
        int PagesCount; 


        public OUCImagesList()
        {
            InitializeComponent();
        }

        Label lbl;
        PictureBox pb;
        OUCRoundedButton rb;
        int TilesCount;

        /// <summary>
        /// Tile slots are numbered from 1. When a previous-page button is present, it takes the
        /// first cell and every tile moves along by one slot.
        /// </summary>
        public void DrawImages(int DisplayPage = 1)
        {
            int PictureLeft = 0; int PictureTop = 0; int LabelLeft = 0; int LabelTop = 0; int i = 0; int TilesPerPage;
            int internalOffset = 0; int Start; 
            int MaxTilesPerPage = 100;

            int TilesOnPreviousPage = 0; 

            // Each redraw creates new controls, fonts and scaled images, so the old ones are
            // released before the collection is emptied.
            DisposeTileControls();
            this.Controls.Clear(); 
            TilesCount = 0;
            if (ImagesList.Count == 0) return;

            if (DisplayPage < 1) DisplayPage = 1;

            if (DisplayPage == 1) 
            {
                // Ceiling of Count / 100. Convert.ToInt32 rounds to nearest, half to even, so the
                // remainder check adds a page only when rounding went down. For example, 250
                // images give 2.5, which rounds to 2 and is then bumped to 3. 270 images give 2.7,
                // which rounds to 3; the remainder is negative, so it stays 3.
                double PagesDecimal = Convert.ToDouble(ImagesList.Count) / Convert.ToDouble( MaxTilesPerPage);
                PagesCount = Convert.ToInt32( PagesDecimal); 
                if ((PagesDecimal - (Convert.ToDouble( PagesCount)) > 0)){ PagesCount++; }
            }

            // ако посоченият за показване страница е по-голям от общият брой страници - задаваме последната страница
            if (DisplayPage > PagesCount) DisplayPage = PagesCount;

            // определяме броя на плочки за показване на текущата страница
            if (DisplayPage < PagesCount) TilesPerPage = Math.Min(MaxTilesPerPage, ImagesList.Count - ((DisplayPage-1)* MaxTilesPerPage)); 
            else  TilesPerPage = ImagesList.Count - ((DisplayPage-1)* MaxTilesPerPage);

            // At this point TilesPerPage is 100 on every page before the last and the remainder on
            // the last page: 250 images on page 3 give 250 - 200 = 50.
            CurrentPage = DisplayPage; // запаметяваме текущата страница

            //само ако е страница по-голяма от първа, показваме началната
            if (DisplayPage > 1)
            { 
                GetTopLeftPositions(0, ref PictureLeft, ref PictureTop, ref LabelLeft, ref LabelTop);

                rb = new OUCRoundedButton();
                rb.BackColor = System.Drawing.Color.Transparent;
                rb.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
                rb.Location = new System.Drawing.Point(PictureLeft, PictureTop);
                rb.Name = "PreviousPage";
                rb.Radius = 18;
                rb.Size = new System.Drawing.Size(pTileWidth, pPictureHeight);
                rb.Text = @"<< ";
                rb.UseVisualStyleBackColor = false;
                rb.Click += new System.EventHandler(this.PreviousPage_Click);
                this.Controls.Add(rb);

                internalOffset  = 1;
                // Number of items on earlier pages. It is added to the loop index to address the
                // lists and to number control names across the whole list, so the first tile on
                // page 2 reads item 100 and is named RBTop101.
                TilesOnPreviousPage = (DisplayPage-1) * MaxTilesPerPage; 
            }

            for (i = 0; i < TilesPerPage; i++)
            {
                Start = (i + 1);
                // With a previous button, internalOffset places tile i in slot i + 2.
                GetTopLeftPositions(Start+internalOffset, ref PictureLeft, ref PictureTop, ref LabelLeft, ref LabelTop);

                lbl = new Label();
                // label_MouseClick strips the five-character prefix to recover the overall index,
                // so Label101 gives 100.
                lbl.Name = "Label" + (Start + TilesOnPreviousPage);
                lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
                lbl.ForeColor = pLabelForeColor;
                lbl.Left = LabelLeft;
                lbl.Top = LabelTop;

                lbl.AutoSize = false;
                lbl.TextAlign = ContentAlignment.TopCenter;
                lbl.Width = pTileWidth;
                lbl.Height = pLabelHeight;
                lbl.Text = StringsList[i + TilesOnPreviousPage];
                lbl.MouseClick += new MouseEventHandler(this.label_MouseClick);
                this.Controls.Add(lbl);


                // A null image gets a text button showing at most the first three characters of
                // the caption, so Invoice becomes Inv; shorter captions are shown whole.
                if (ImagesList[i + TilesOnPreviousPage] == null)
                {
                    rb = new OUCRoundedButton();
                    rb.BackColor = System.Drawing.Color.Transparent;
                    rb.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
                    rb.Location = new System.Drawing.Point(PictureLeft, PictureTop);
                    rb.Name = "RBTop"+ (Start+TilesOnPreviousPage).ToString();
                    rb.Radius = 18;
                    rb.Size = new System.Drawing.Size(pTileWidth, pPictureHeight);
                    string xxx = StringsList[i + TilesOnPreviousPage];
                    string aaa;
                    if (xxx.Length > 3) aaa = xxx.Substring(0, 3); else aaa = xxx;
                    rb.Text = aaa;
                    rb.UseVisualStyleBackColor = false;
                    rb.Click += new System.EventHandler(this.RBTop_Click);

                    this.Controls.Add(rb);
                }
                else
                { 
                    rb = new OUCRoundedButton();
                    rb.BackColor = System.Drawing.Color.Transparent;
                    rb.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
                    rb.Location = new System.Drawing.Point(PictureLeft, PictureTop);
                    rb.Name = "RBTop" + (Start+TilesOnPreviousPage).ToString();
                    rb.Radius = 18;
                    rb.Size = new System.Drawing.Size(pTileWidth, pPictureHeight);
                    rb.Text = "";
                    rb.UseVisualStyleBackColor = false;
                    // The button holds a scaled copy, so disposing it on redraw leaves the image
                    // in ImagesList intact.
                    rb.Image = ResizeImage(ImagesList[i + TilesOnPreviousPage], pTileWidth, pPictureHeight);
                    rb.Click += new System.EventHandler(this.RBTop_Click);
                    this.Controls.Add(rb);
                }
                TilesCount++;
            }

            //само ако е страница по-малка от онай - извеждаме следващ елемент
            if (DisplayPage < PagesCount) 
            {

                // Takes the slot after the last tile, for example slot 102 on a middle page that
                // also has a previous button.
                Start = TilesPerPage + 1;
                GetTopLeftPositions(Start + internalOffset, ref PictureLeft, ref PictureTop, ref LabelLeft, ref LabelTop);

                rb = new OUCRoundedButton();
                rb.BackColor = System.Drawing.Color.Transparent;
                rb.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
                rb.Location = new System.Drawing.Point(PictureLeft, PictureTop);
                rb.Name = "NextPage";
                rb.Radius = 18;
                rb.Size = new System.Drawing.Size(pTileWidth, pPictureHeight);
                rb.Text = @" >>";
                rb.UseVisualStyleBackColor = false;
                rb.Click += new System.EventHandler(this.NextPage_Click);
                this.Controls.Add(rb);
            }
        }

        /// <summary>
        /// Works from the end backwards, because a disposed control leaves the Controls collection
        /// and forward indexing would skip items. Each button's image and each control's font are
        /// captured before disposal and released afterwards. A font equal to this control's own
        /// font is skipped, since a child that never set its own font returns the parent's.
        /// </summary>
        private void DisposeTileControls()
        {
            for (int k = this.Controls.Count - 1; k >= 0; k--)
            {
                Control c = this.Controls[k];
                Font f = c.Font;
                OUCRoundedButton ob = c as OUCRoundedButton;
                Image img = ob != null ? ob.Image : null;
                c.Dispose();
                if (img != null) img.Dispose();
                if (f != null && f != this.Font) f.Dispose();
            }
        }

        /// <summary>
        /// Only appends. Nothing appears until DrawImages is called, and a null image is drawn as a
        /// text tile.
        /// </summary>
        public void AddImageAndText(Image img, string txt)
        {
            ImagesList.Add(img);
            StringsList.Add(txt);
        }


        /// <summary>
        /// Returns at least 1. The width minus 5 is divided by tile width plus spacing, so with the
        /// defaults a width of 235 gives 230 / 72 = 3.
        /// </summary>
        private int ColumnsCount()
        {
            int ColumnsCount = 1;
            int TileSizeOnWidth = pTileWidth + pHorizontalSpacing;

            int ControlWidth = this.Width - 5;
            if (TileSizeOnWidth >= ControlWidth) return 1;
            ColumnsCount = ControlWidth / TileSizeOnWidth;
            if (ColumnsCount < 1) ColumnsCount = 1;

            return ColumnsCount;
        }

        /// <summary>
        /// Fills rows left to right, with each label directly under its picture. Slots 0 and 1 both
        /// map to the first cell.
        /// </summary>
        private void GetTopLeftPositions(int Index, ref int PictureLeft, ref int PictureTop, ref int LabelLeft, ref int LabelTop)
        {
            if (Index < 2)
            {
                PictureLeft = pHorizontalSpacing;
                PictureTop = pVerticalSpacing;
                LabelLeft = pHorizontalSpacing;
                LabelTop = PictureTop + pPictureHeight;
                return;
            }

            int ColumnsOnWidth = ColumnsCount();
            if (ColumnsOnWidth == 1)
            { 
                PictureLeft = pHorizontalSpacing;
                PictureTop = (Index - 1) * (pVerticalSpacing + pPictureHeight + pLabelHeight) + pVerticalSpacing;
                LabelLeft = pHorizontalSpacing;
                LabelTop = PictureTop + pPictureHeight;
                return;
            }


            // Row is the ceiling of Index / columns, and Column is the 1-based position within
            // that row. With 3 columns and default sizes, slot 5 gives row 2, column 2, which
            // places the picture at left 1*(10+62)+10 = 82 and top 1*(10+60+62)+10 = 142. Slot 6
            // has no fractional part, so it stays in row 2, column 3.
            int RowID = Index / ColumnsOnWidth;
            float FractionalNumber = (float)Index / (float)ColumnsOnWidth - RowID;
            int Row;
            if (FractionalNumber > 0) Row = RowID + 1; else Row = RowID;

            int Column = Index - (Row-1) * ColumnsOnWidth;

            PictureTop = (Row-1) * (pVerticalSpacing + pPictureHeight + pLabelHeight ) + pVerticalSpacing;
            PictureLeft = (Column - 1) * (pHorizontalSpacing + pTileWidth) + pHorizontalSpacing;
            LabelLeft = PictureLeft;
            LabelTop = PictureTop + pPictureHeight;
        }

        /// <summary>
        /// Disposes the tile controls and empties both lists, so the next DrawImages draws nothing
        /// until items are added again.
        /// </summary>
        public void Clear()
        {
            DisposeTileControls();
            this.Controls.Clear();
            TilesCount = 0;
            ImagesList.Clear();
            StringsList.Clear();
        }

        /// <summary>
        /// Recomputes the column count for the new width by rebuilding every control on the current
        /// page.
        /// </summary>
        private void OUCImagesList_Resize(object sender, EventArgs e)
        {
            DrawImages(CurrentPage);
        }

        private void label_MouseClick(object sender, MouseEventArgs e)
        {
            Label ct = sender as Label;
            pTileIndex = Convert.ToInt32(ct.Name.Substring(5)) - 1;
            RaiseTileClickEvent();
        }

        private void pictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox ct = sender as PictureBox;
            pTileIndex = Convert.ToInt32(ct.Name.Substring(10)) - 1;
            RaiseTileClickEvent();
        }


        private void labelTOP_MouseClick(object sender, MouseEventArgs e)
        {
            Label ct = sender as Label;
            pTileIndex = Convert.ToInt32(ct.Name.Substring(8)) - 1;
            RaiseTileClickEvent();
        }

        private void RaiseTileClickEvent()
        {
            if (TileClicked != null) TileClicked(this, new EventArgs());
        }

        /// <summary>
        /// Substring(5) strips RBTop, so RBTop101 gives index 100.
        /// </summary>
        private void RBTop_Click(object sender, EventArgs e)
        {
            OUCRoundedButton ct = sender as OUCRoundedButton;
            pTileIndex = Convert.ToInt32(ct.Name.Substring(5)) - 1;
            RaiseTileClickEvent();
        }

        /// <summary>
        /// DrawImages clamps an out-of-range page, so this button and the previous one cannot move
        /// past the first or last page.
        /// </summary>
        private void NextPage_Click(object sender, EventArgs e)
        {
            DrawImages(CurrentPage + 1);
        }

        private void PreviousPage_Click(object sender, EventArgs e)
        {
            DrawImages(CurrentPage - 1);
        }


        /// <summary>
        /// Scales by the smaller of the two ratios, so the whole image fits the tile with its
        /// aspect ratio kept. For example, 200x100 into 62x60 uses 0.31 and gives 62x31. Smaller
        /// images are enlarged the same way, and the caller owns the returned bitmap.
        /// </summary>
        private Image ResizeImage(Image imgToResize, int newwidth, int newheight)
        {
            int OldWidth = imgToResize.Width;
            int OldHeigth = imgToResize.Height;
            float TK = 0;
            float TKWidth = 0;
            float TKheight = 0;

            TKWidth = ((float)newwidth / (float)OldWidth);
            TKheight = ((float)newheight / (float)OldHeigth);
            TK = Math.Min(TKWidth, TKheight);

            int NewWidth = (int)(OldWidth * TK);
            int NewHeigth = (int)(OldHeigth * TK);

            Bitmap b = new Bitmap(NewWidth, NewHeigth);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, NewWidth, NewHeigth);
            g.Dispose();
            return (Image)b;
        }

    }
}
