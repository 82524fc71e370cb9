/*
 * Draws a radar-style display in WinForms and animates a sweep over a list of items, each with a
 * name, a distance and an angle. RadarPanel holds the state that the others share: the item list,
 * the sweep fraction wave, the range and the colors. Its timer advances wave and repaints, but
 * only while Sweep is true. PingRadarPanel gives each item a host name through its own Items
 * collection and draws the polar grid. It sends the list to HostsListForm for editing and writes
 * it to or reads it from an XML file. The two panels derived from it paint the grid, the sweep and
 * the items on every frame, one turning a line around the center and the other growing a ring
 * outward, and both size each item's dot by how recently the sweep passed it.
 */
namespace Velsavex.Windows.Forms
{

/*====================================================================*\
  RadarPanel.cs

  <概要>
  PictureBoxを継承しており、表示用レーダーのパネルコンポーネントです。
  初期状態では、機影は表示されていませんので、Itemsコレクションを利用する
  か、継承したパネルに必ずイベントのメソッドを提供して、Boogyの情報を設定する
  させてください。

  <使用法>
  継承して使用してください。

\*====================================================================*/

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

	/// <summary>
	/// レーダーの機影データクラス 
	/// </summary>
	[DesignTimeVisible(false)]
	public class BoggyItem : Component
	{
		/// <summary>
		/// レーダーへ表示する機影の名前
		/// </summary>
		private string displayName;
	
		/// <summary>
		/// 機影までの距離
		/// </summary>
		private float distance;
	
		/// <summary>
		/// 機影までの角度
		/// </summary>
		private float angle;

		/// <summary>
		/// Defaults give an unnamed item at the center: name "No name", distance 0 and angle 0.
		/// </summary>
		public BoggyItem()
		{
			displayName = "No name";
			// The chained assignment sets both fields to zero in one step.
			distance = angle = 0.0F;
		}

		/// <summary>
		/// データ情報を設定する
		/// </summary>
		/// <param name="name">名前</param>
		/// <param name="distance">距離</param>
		/// <param name="angle">角度</param>
		public void Set(string name, float distance, float angle)
		{
			// The name goes through the DisplayName property, while distance and angle are written
			// straight to their fields.
			DisplayName = name;
			this.distance = distance;
			this.angle = angle;
		}

		/// <summary>
		/// 表示名を取得/設定する
		/// </summary>
		[Category("Radar")]
		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		/// <summary>
		/// 機影までの距離を取得/設定する
		/// </summary>
		[Category("Radar")]
		public float Distance
		{
			get { return distance; }
			set { distance = value; }
		}

		/// <summary>
		/// 機影までの角度を取得/設定する
		/// </summary>
		[Category("Radar")]
		public float Angle
		{
			get { return angle; }
			set { angle = value; }
		}
	}

	/// <summary>
	/// レーダーの機影データ配列クラス
	/// </summary>
	public class BoggyCollection : ArrayList
	{
		/// <summary>
		/// Holds BoggyItem objects in an untyped ArrayList; the inherited Add and enumerator still
		/// take and return any object, so only the indexer and AddRange here are typed.
		/// </summary>
		public BoggyCollection()
		{
		}
	
		/// <summary>
		/// 指定の位置の機影情報を、取得/設定する
		/// </summary>
		public new BoggyItem this[int index]
		{
			// Reading a slot that holds null stores a new default BoggyItem there and returns it,
			// so a read can change the list; an index outside 0..Count-1 throws from ArrayList.
			get 
			{
				if(base[index] == null)
					base[index] = new BoggyItem();
				return (BoggyItem)base[index];
			}
			set 
			{
				base[index] = value;
			}
		}
	
		/// <summary>
		/// 機影情報を一括追加する
		/// </summary>
		/// <param name="obj">BoggyItem配列</param>
		public void AddRange(BoggyItem[] obj)
		{
			// Appends the array's elements in order after the current ones.
			base.AddRange(obj);
		}
	}


	/// <summary>
	/// Pingレーダーの表示パネル
	/// </summary>
	public class RadarPanel : PictureBox
	{
		/// <summary>
		/// Container
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// 回転領域を表示開始してからの時間を間引くためのタイマー
		/// 必要ないなら削除していいですよ。
		/// </summary>
		private System.Windows.Forms.Timer   timer1;

		/// <summary>
		/// 機影の位置を保持する構造体のリスト
		/// </summary>
		protected BoggyCollection            items = null;

		/// <summary>
		/// 回転する領域の現在位置
		/// </summary>
		protected float                      wave = 0.0F;
		
		/// <summary>
		/// レーダーの視野範囲を保持する
		/// </summary>
		protected float                      range = 100.0F;
		
		/// <summary>
		/// 波のスウィープ間隔
		/// </summary>
		protected float                      sweepStep = 0.02f;

		/// <summary>
		/// 波をスウィープするかどうかを返します。
		/// </summary>
		private bool                         sweep = false;

		/// <summary>
		/// グリッドカラー
		/// </summary>
		private System.Drawing.Color          gridColor = System.Drawing.Color.Green;
		
		/// <summary>
		/// フォント色
		/// </summary>
		private System.Drawing.Color          fontColor = System.Drawing.Color.Cyan;
		
		/// <summary>
		/// 機影色
		/// </summary>
		private System.Drawing.Color          boggyColor = System.Drawing.Color.Magenta;
		
		/// <summary>
		/// 範囲外のとき表示色
		/// </summary>
		private System.Drawing.Color          outOfRangeColor = System.Drawing.Color.Red;
	
		/// <summary>
		/// 表示部分コンストラクタ
		/// </summary>
		/// <param name="container">Container</param>
		public RadarPanel(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets it dispose this panel along with its other
			// components.
			container.Add(this);
			InitializeComponent();
		}
	
		/// <summary>
		/// バインディングで使われるコンストラクタ
		/// </summary>
		public RadarPanel():
			base()
		{
			// Both constructors run InitializeComponent, so the timer exists before any property
			// such as Sweep or WaveSpeed touches it.
			InitializeComponent();
		}
	
		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(components);
			this.timer1.Tick += new System.EventHandler(this.OnTimer);
		}
	
		/// <summary>
		/// 機影情報コレクションを取得/設定する
		/// </summary>
		[Description("Radar Iem の説明"),
		Category("Radar"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BoggyCollection Items
		{
			// The list is created on first read, so callers get null only if null was assigned
			// through the setter.
			get { if(items == null) items = new BoggyCollection(); return items; }
			set { items = value; }
		}

		/// <summary>
		/// 回転する領域の表示をするかどうかを返します。
		/// </summary>
		[Description("レーダーを動作させるかどうか"),
		Category("Radar"),
		DefaultValue(false)]
		public bool Sweep
		{
			get { return sweep; }
			// Turning Sweep on starts the timer that drives OnTimer. Turning it off stops the
			// timer and freezes wave where it is, so the sweep later resumes from that spot.
			set { sweep = value; timer1.Enabled = sweep; }
		}
		
		/// <summary>
		/// レーダーのレンジを取得・設定する
		/// </summary>
		[DefaultValue(100.0F)]
		[Description("レーダーの最大レンジ")]
		[Category("Radar")]
		public float Range
		{
			get{ return range; }
			set
			{
				range = value;
				// Repaints only once the window exists and is shown; before that, the new range
				// takes effect on the first paint. Range is the distance that maps onto the outer
				// ring.
				if (IsHandleCreated && Visible) Invalidate();
			}
		}

		/// <summary>
		/// レーダー波の移動速度を取得・設定する
		/// </summary>
		[Description("レーダー波の速度")]
		[DefaultValue(100)]
		[Category("Radar")]
		public int WaveSpeed
		{
			// Reads the timer's Interval in milliseconds, so a smaller value means more ticks and
			// a faster sweep. With the 0.02 default step and a 100 ms interval, one cycle takes 50
			// ticks, about 5 seconds.
			get{ return timer1.Interval; }
			set
			{
				// Timer.Interval throws for values below 1, so WaveSpeed needs a positive number.
				timer1.Interval = value; 
				if (IsHandleCreated && Visible) Invalidate();
			}
		}

		/// <summary>
		/// グリッド色を取得/設定する
		/// </summary>
		[Description("レーダーのグリッド色")]
		[DefaultValue(typeof(Color), "Green")]
		[Category("Radar")]
		public Color GridColor
		{
			get { return gridColor; }
			// The color setters store the value without repainting; the new color shows on the
			// next paint, which during a sweep comes with the next tick.
			set { gridColor = value; }
		}

		/// <summary>
		/// フォント描画色を取得/設定する
		/// </summary>
		[Description("機影の情報を表示するフォント色")]
		[DefaultValue(typeof(Color), "Cyan")]
		[Category("Radar")]
		public Color FontColor
		{
			get { return fontColor; }
			set { fontColor = value; }
		}

		/// <summary>
		/// 機影色を取得/設定する
		/// </summary>
		[Description("機影の色")]
		[DefaultValue(typeof(Color), "Magenta")]
		[Category("Radar")]
		public Color BoggyColor
		{
			get { return boggyColor; }
			set { boggyColor = value; }
		}
	
		/// <summary>
		/// 機影がレンジ外のときの色を取得・設定する
		/// </summary>
		[Description("機影がレンジ外の色")]
		[DefaultValue(typeof(Color), "Red")]
		[Category("Radar")]
		public Color OutOfRangeColor
		{
			get { return outOfRangeColor; }
			set { outOfRangeColor = value; }
		}
	
		/// <summary>
		/// 波を移動する間隔を取得・設定する
		/// </summary>
		[Description("走査するステップ(0.0-1.0")]
		[Category("Radar")]
		[DefaultValue(typeof(float), "0.02")]
		public float SweepStep
		{
			get { return sweepStep; }
			// The value is stored as given; each tick adds it to wave as a fraction of a full
			// sweep cycle.
			set { sweepStep = value; }
		}

		/// <summary>
		/// リサイズするとき再描画する
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnResize(EventArgs e) 
		{
			// The base call keeps Resize handlers raised. The whole client area is repainted
			// because every drawing size is worked out from the client rectangle.
			base.OnResize(e);
			// Invalidate the client area so it will be redrawn.
			Invalidate();
		}

		/// <summary>
		/// タイマーからの通知があったとき描画範囲を更新する
		/// </summary>
		/// <param name="sender">送信者</param>
		/// <param name="e"> EventArs</param>
		private void OnTimer(object sender, System.EventArgs e)
		{
			// Each tick moves the sweep on by sweepStep, as a fraction of one cycle.
			wave += sweepStep;
			// On reaching 1, wave restarts at exactly 0 and drops the overshoot. With a step of
			// 0.3, wave runs 0.3, 0.6, 0.9, and then 1.2 becomes 0.
			if(wave >= 1.0F) wave = 0.0F;
			// Repainting on every tick is what animates the sweep.
			Invalidate();
		}

	}
}
namespace Velsavex.Windows.Forms
{

	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Pingレーダーのデータ
	/// </summary>
	[Serializable()]
	[DesignTimeVisible(false)]
	public class PingBoggyItem :BoggyItem
	{
		/// <summary>
		/// Ping先のホスト名
		/// </summary>
		private string hostname;
	
		/// <summary>
		/// Starts with the BoggyItem defaults; the host name stays null until it is set.
		/// </summary>
		public PingBoggyItem() : base()
		{
		}

		public void Set(string name, string hostname, float distance, float angle)
		{
			// Name, distance and angle go through the base Set; the host name is the only field
			// this class adds.
			Set(name, distance, angle);
			this.hostname = hostname;
		}

		/// <summary>
		/// Ping先のホスト名を取得/設定する
		/// </summary>
		[Category("Boggy")]
		public string HostName
		{
			get { return hostname; }
			set { hostname = value; }
		}
	}

	/// <summary>
	/// Pingレーダーの機影データ配列クラス
	/// </summary>
	public class PingBoggyCollection : BoggyCollection
	{
		public PingBoggyCollection()
		{
		}

		/// <summary>
		/// 指定の位置のPing機影情報を、取得/設定する
		/// </summary>
		public new PingBoggyItem this[int index]
		{
			get
			{
				// Reads through the BoggyCollection indexer and casts the result, so every stored
				// element must be a PingBoggyItem; any other type throws InvalidCastException
				// here.
				return (PingBoggyItem)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		/// <summary>
		/// Ping機影情報を一括追加する
		/// </summary>
		/// <param name="items">PingBoggyItem配列</param>
		public void AddRange(PingBoggyItem[] items)
		{
			// base.AddRange resolves to the BoggyCollection overload, which takes the
			// PingBoggyItem[] as a BoggyItem[] through array covariance and appends it in order.
			base.AddRange(items);
		}
	}


	/// <summary>
	/// Pingレーダーの表示パネル
	/// </summary>
	public class PingRadarPanel : RadarPanel
	{

		/// <summary>
		/// 機影の位置を保持する構造体のリスト
		/// </summary>
		protected PingBoggyCollection   item;


		/// <summary>
		/// CurrentOpenfilename を取得する (RadarPanelのメソッドから専用)
		/// </summary>
		private string currentFile = "PingRadar.xml";

		/// <summary>
		/// HostListフォーム
		/// </summary>
		private HostsListForm               hostsListForm = null;
		/// <summary>
		/// SaveAs and LoadFrom create a new dialog on each call and keep it in these fields.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		private void InitializeComponent()
		{
		}


		/// <summary>
		/// パネルにPingレーダー機影情報を追加/取得する配列
		/// </summary>
		[Category("RadarPanel"),
		Description("Items の説明"),
		DesignerSerializationVisibility(
			DesignerSerializationVisibility.Content)]
		public new PingBoggyCollection Items
		{
			// This Items hides RadarPanel.Items and keeps a separate list in the item field, so
			// code holding a plain RadarPanel reference sees the base collection instead. Drawing,
			// editing and file code below all use this one.
			get
			{ 
			    // Creates the list on first read, so an empty panel has a usable empty collection.
			    if (item ==null)
				item = new PingBoggyCollection();

			    return item;
			}
			set 
			{
				item = value;
			}
		}

		/// <summary>
		/// OnPaint
		///   画面のＴｒａｎｓｌａｔｅを可変レーダー領域の変更に伴って行い，
		///   描画領域をクリアしてからレーダー領域を描画する
		/// </summary>
		/// <param name="pe">PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Draw a circle filling the current rendering area.
			Graphics graph = pe.Graphics;

                        // Moves the origin to the center of the client area, so the drawing code
                        // can treat points as polar offsets from (0, 0). Integer division rounds
                        // down, so a width of 301 puts the center at x = 150.
                        graph.TranslateTransform(ClientRectangle.Width/2, ClientRectangle.Height/2);
				
                        // This class paints only the grid; the derived panels add the sweep and
                        // the items.
                        this.DrawChart(graph);                                        

		}
	
		/// <summary>
		/// DrawChart
		///  レーダー部分のキャンバスを作成して描画する
		///  見やすいように円呈はもとにして，円と直角に線を引く
		/// </summary>
		/// <param name="g">Graphics</param>
		protected void DrawChart(System.Drawing.Graphics g)
		{
			// The outer ring's radius is half the shorter side less a 5-pixel margin: a 300×200
			// client area gives min(150, 100) - 5 = 95.
			int baseRadius = Math.Min(ClientRectangle.Width/2, ClientRectangle.Height/2) - 5;
			// The pen and brush are made on each paint and disposed at the end of the method.
			Pen pen = new Pen(GridColor, 1);
			SolidBrush fontBrush = new SolidBrush(FontColor);
			
			float grid;
			float drawRadius;
			// Rings step outward in fractions of 0.2 of baseRadius, starting from a zero-size ring
			// at the center. Each ring is labeled with its fraction, and the text starts where the
			// ring meets the positive x axis.
			for (grid = 0; grid <= 1; grid = grid + 0.2f)
			{
                drawRadius = baseRadius * grid;

				g.DrawEllipse(pen, -drawRadius, -drawRadius, drawRadius * 2, drawRadius * 2);
                g.DrawString(grid.ToString(), this.Font, fontBrush, drawRadius, 0);
			}

			int i;
			float drawX;
			float drawY;
			// Draws spokes every 30 degrees, from 0 up to 330. Because screen y grows downward, 90
			// degrees points straight down, so angles run clockwise.
			for(i = 0 ; i < 360 ; i = i+30)
			{
				drawX = (float)(baseRadius * Math.Cos(Math.PI * i / 180.0));
				drawY = (float)(baseRadius * Math.Sin(Math.PI * i / 180.0));
				g.DrawLine(pen, 0, 0, drawX, drawY);
			}
            pen.Dispose();
            fontBrush.Dispose();
		}

		/// <summary>
		/// Host編集ダイアログを表示する
		/// </summary>
		public void ShowEditDialog()
		{
            // A new form is made on each call, and both paths below dispose it.
            hostsListForm = new HostsListForm();
            // Copies the current items into the dialog's table as rows.
            hostsListForm.Set(Items);
            // Cancel, which closing the window with its close box also returns, leaves Items as
            // they were.
            if(hostsListForm.ShowDialog() == DialogResult.Cancel) 
            {
                hostsListForm.Dispose();
                return;
            }
            
            // OK replaces the whole collection with a new one built from the table rows, so an old
            // reference to the previous collection no longer matches the panel.
            Items = hostsListForm.Get();
            hostsListForm.Dispose();

            // Repaints so the edited list shows at once.
            Invalidate();
		}

                /// <summary>
                /// XMLファイルへセーブする
                /// </summary>
                public void Save()
                {
                        try
                        {
                                // Until SaveAs or LoadFrom sets a dialog path, currentFile is
                                // relative, so the default file lands in the process's working
                                // directory. The writer creates or overwrites it, and is closed on
                                // leaving this block, a failure included.
                                using System.Xml.XmlTextWriter xWriter = new System.Xml.XmlTextWriter(this.currentFile, System.Text.Encoding.UTF8);
                                        
                                // インデント
                                xWriter.Formatting = System.Xml.Formatting.Indented;
 
                                // ドキュメント開始
                                xWriter.WriteStartDocument();
 
                                // コメント
                                xWriter.WriteComment("Ping Radar Information");
 
                                // 処理命令
                                xWriter.WriteProcessingInstruction("Instruction","Personal Record");
 
                                // Writes a PingRadar root that holds Range and a
                                // PingRadarArrayList, with one PingRadarData element per item.
                                // Each has DisplayName, Angle, Distance and HostName children, the
                                // same names Load matches.
                                xWriter.WriteStartElement("PingRadar");
 
                                // Numbers are written with the current culture's ToString,
                                // matching the float.Parse calls in Load.
                                xWriter.WriteElementString("Range", Range.ToString());

                                xWriter.WriteStartElement("PingRadarArrayList");

                                // An empty list still writes an empty PingRadarArrayList element.
                                for(int i = 0;i < Items.Count; i++)
                                {
                                    xWriter.WriteStartElement("PingRadarData");
                                    xWriter.WriteElementString("DisplayName", Items[i].DisplayName);
                                    xWriter.WriteElementString("Angle", Items[i].Angle.ToString());
                                    xWriter.WriteElementString("Distance", Items[i].Distance.ToString());
                                    xWriter.WriteElementString("HostName", Items[i].HostName);
                                    xWriter.WriteEndElement();
                                }
                                xWriter.WriteEndElement();
 
                                xWriter.WriteEndElement();
                                xWriter.WriteEndDocument();
 
                                xWriter.Close();
                        }
                        catch(Exception e)
                        {
                            // Any failure, from opening the file to writing an element, ends in
                            // this warning box and is not rethrown to the caller.
                            MessageBox.Show("データのセーブに失敗しました。\n" + e.Message, "PingRadar", 
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                }


                /// <summary>
                /// 名前をつけて保存する
                /// </summary>
                public void SaveAs()
                {
                        // The filter offers .xml files first, and FilterIndex 1 selects that
                        // entry.
                        saveFileDialog1 = new SaveFileDialog();
                        this.saveFileDialog1.Filter =   "Host Table (*.xml)|*.xml|All files (*.*)|*.*"; 
                        this.saveFileDialog1.FilterIndex = 1;
                        // The dialog opens with the current file name filled in.
                        saveFileDialog1.FileName = currentFile;

                        DialogResult result = saveFileDialog1.ShowDialog();                     
                        if ( result == DialogResult.OK)
                        {
                                // The chosen path becomes currentFile before Save runs, so later
                                // plain Save calls write there too; any result other than OK
                                // leaves both the path and the file untouched.
                                currentFile = saveFileDialog1.FileName;
                                Save();
                        }

                }



                /// <summary>
                /// XMLファイルから復元する
                /// </summary>
                public void LoadFrom()
                {

                        openFileDialog1 = new OpenFileDialog();
                        this.openFileDialog1.Filter = "Host Table (*.xml)|*.xml|All files (*.*)|*.*";
                        this.openFileDialog1.FilterIndex = 1;
                        // The dialog opens with the current file name filled in.
                        openFileDialog1.FileName = currentFile;

                        DialogResult result = openFileDialog1.ShowDialog();             
                        if ( result == DialogResult.OK)
                        {
                                // The chosen path becomes currentFile, so a later Save writes back
                                // to the file that was loaded.
                                currentFile = openFileDialog1.FileName;
                                Load();
                        }
                }
                

                /// <summary>
                /// XMLファイルから復元する
                /// </summary>
                public void Load()
                {
                        try
                        {
                            // The reader is closed on leaving this block, a failure included.
                            using System.Xml.XmlTextReader xReader = new System.Xml.XmlTextReader(currentFile);
                            // A document with a DTD makes the reader throw, which ends in the
                            // catch below; with no resolver set, no outside resources are fetched.
                            xReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                            xReader.XmlResolver = null;

                            PingBoggyItem item = null;
                            // The list is emptied before parsing, and each item is added only when
                            // its PingRadarData end tag is read.
                            Items.Clear();
                            // text keeps the name of the element most recently opened, so the next
                            // text node knows which field it fills. An end tag clears it, so text
                            // outside a known element is ignored.
                            string text = "";

                            while(xReader.Read())
                            {
                                switch(xReader.NodeType)
                                {
                                    case System.Xml.XmlNodeType.EndElement:
                                        if( xReader.Name == "PingRadarData" ) Items.Add(item);
                                        text="";
                                        break;
                                    case System.Xml.XmlNodeType.Element:
                                        // Each PingRadarData start tag begins a new item, which
                                        // the child elements then fill.
                                        if( xReader.Name == "PingRadarData" ) item = new PingBoggyItem();
                                        text = xReader.Name;
                                        break;
                                    case System.Xml.XmlNodeType.Text:
                                        // Only text inside the five known element names is used,
                                        // and the order of the children within PingRadarData
                                        // doesn't matter; for example, <Angle>45</Angle> sets the
                                        // current item's Angle to 45.
                                        switch(text)
                                        {
                                            case "DisplayName": item.DisplayName = xReader.Value; break;
                                            case "Angle": item.Angle = float.Parse(xReader.Value); break;
                                            case "HostName": item.HostName = xReader.Value; break;
                                            case "Distance": item.Distance = float.Parse(xReader.Value); break;
                                            // Range is set through the property, so the panel
                                            // repaints if it is already shown.
                                            case "Range" : Range = float.Parse(xReader.Value); break;
                                        }
                                        break;
                                    // Any other node type falls through and is ignored.
                                    case System.Xml.XmlNodeType.XmlDeclaration:break;
                                    case System.Xml.XmlNodeType.EndEntity:break;
                                }
                            }
                            xReader.Close();
                    }    
                    catch ( Exception e)
                    {
                        MessageBox.Show("データのロードに失敗しました。\n" + e.Message, "PingRadar", 
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }     
     
               
	}


}
namespace Velsavex.Windows.Forms
{

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data;
	
    /// <summary>
    /// HostListのエディットダイアログ
    /// </summary>
    public class HostsListForm : System.Windows.Forms.Form
    {
	    /// <summary>
	    /// Designer変数
	    /// </summary>
	    private System.ComponentModel.Container components = null;

            /// <summary>
            /// Dataset which show the contents in datagrid.
            /// </summary>
            public System.Data.DataSet dataSet1;
            
            /// <summary>
            /// Column of the name in the contents.
            /// </summary>
            public System.Data.DataColumn dcName;
            
            /// <summary>
            /// Column of the hostname in the contents.
            /// </summary>
            public System.Data.DataColumn dcHostName;
            
            /// <summary>
            /// table to show by datagrid.
            /// </summary>
            public System.Data.DataTable hostTable;
	    private System.Windows.Forms.DataGrid dataGrid1;
	    private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
	    private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
	    private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
	    /// <summary>
	    /// button1 is OK and button3 is Cancel. Their DialogResult values make a modal dialog close
	    /// with that result when clicked.
	    /// </summary>
	    private System.Windows.Forms.Button button1;
	    private System.Windows.Forms.Button button3;
	    private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
	    private System.Data.DataColumn dataColumn1;
	    private System.Data.DataColumn dataColumn2;
	    private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;

            /// <summary>
            /// array keeping vital datas in the contents.
            /// </summary>
            private PingBoggyCollection item;
	 
            /// <summary>
            /// Builds a grid bound to hostTable, with the columns Name, Host Name, Distance (a
            /// double, default -1) and Angle (a double, default 0).
            /// </summary>
            public HostsListForm()
            {
	            InitializeComponent();
            }
	
            /// <summary>
            /// フォーム終了時に使用されていたリソースを破棄します。
            /// </summary>
            protected override void Dispose( bool disposing )
            {
	            // Runs only on an explicit dispose; base.Dispose then disposes the form's child
	            // controls.
	            if( disposing ) {
		            if(components != null) {
			            components.Dispose();
		            }
	            }
                base.Dispose(disposing);
            }
	
            /// <summary>
            /// コンポーネント初期化を行います。
            /// Visual IDEで操作される項目の定義を変更する場合は
            /// このメソッドを変更しないでください
            /// </summary>
            private void InitializeComponent()
            {
                    this.dataSet1 = new System.Data.DataSet();
                    this.hostTable = new System.Data.DataTable();
                    this.dcName = new System.Data.DataColumn();
                    this.dcHostName = new System.Data.DataColumn();
                    this.dataColumn1 = new System.Data.DataColumn();
                    this.dataColumn2 = new System.Data.DataColumn();
                    this.dataGrid1 = new System.Windows.Forms.DataGrid();
                    this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
                    this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
                    this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
                    this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
                    this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
                    this.button1 = new System.Windows.Forms.Button();
                    this.button3 = new System.Windows.Forms.Button();
                    ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.hostTable)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
                    this.SuspendLayout();
                    //
                    // dataSet1
                    //
                    this.dataSet1.DataSetName = "NewDataSet";
                    this.dataSet1.Locale = new System.Globalization.CultureInfo("ja-JP");
                    this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
                                                                      this.hostTable});
                    //
                    // hostTable
                    //
                    this.hostTable.Columns.AddRange(new System.Data.DataColumn[] {
                                                                     this.dcName,
                                                                     this.dcHostName,
                                                                     this.dataColumn1,
                                                                     this.dataColumn2});
                    this.hostTable.TableName = "hostTable";
                    //
                    // dcName
                    //
                    this.dcName.ColumnName = "Name";
                    //
                    // dcHostName
                    //
                    this.dcHostName.ColumnName = "Host Name";
                    //
                    // dataColumn1
                    //
                    this.dataColumn1.ColumnName = "Distance";
                    this.dataColumn1.DataType = typeof(System.Double);
                    this.dataColumn1.DefaultValue = -1;
                    //
                    // dataColumn2
                    //
                    this.dataColumn2.ColumnName = "Angle";
                    this.dataColumn2.DataType = typeof(System.Double);
                    this.dataColumn2.DefaultValue = 0;
                    //
                    // dataGrid1
                    //
                    this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                    | System.Windows.Forms.AnchorStyles.Right)));
                    this.dataGrid1.CaptionVisible = false;
                    this.dataGrid1.DataMember = "hostTable";
                    this.dataGrid1.DataSource = this.dataSet1;
                    this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                    this.dataGrid1.Name = "dataGrid1";
                    this.dataGrid1.Size = new System.Drawing.Size(590, 370);
                    this.dataGrid1.TabIndex = 0;
                    this.dataGrid1.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                         this.dataGridTableStyle1});
                    //
                    // dataGridTableStyle1
                    //
                    this.dataGridTableStyle1.DataGrid = this.dataGrid1;
                    this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                              this.dataGridTextBoxColumn1,
                                                                                              this.dataGridTextBoxColumn2,
                                                                                              this.dataGridTextBoxColumn3,
                                                                                              this.dataGridTextBoxColumn4});
                    this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                    this.dataGridTableStyle1.MappingName = "hostTable";
                    //
                    // dataGridTextBoxColumn1
                    //
                    this.dataGridTextBoxColumn1.Format = "";
                    this.dataGridTextBoxColumn1.FormatInfo = null;
                    this.dataGridTextBoxColumn1.HeaderText = "Name";
                    this.dataGridTextBoxColumn1.MappingName = "Name";
                    this.dataGridTextBoxColumn1.NullText = "(表示名前)";
                    this.dataGridTextBoxColumn1.Width = 150;
                    //
                    // dataGridTextBoxColumn2
                    //
                    this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
                    this.dataGridTextBoxColumn2.Format = "";
                    this.dataGridTextBoxColumn2.FormatInfo = null;
                    this.dataGridTextBoxColumn2.HeaderText = "Distance";
                    this.dataGridTextBoxColumn2.MappingName = "Distance";
                    this.dataGridTextBoxColumn2.NullText = "-1";
                    this.dataGridTextBoxColumn2.Width = 50;
                    //
                    // dataGridTextBoxColumn3
                    //
                    this.dataGridTextBoxColumn3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
                    this.dataGridTextBoxColumn3.Format = "";
                    this.dataGridTextBoxColumn3.FormatInfo = null;
                    this.dataGridTextBoxColumn3.HeaderText = "Angle";
                    this.dataGridTextBoxColumn3.MappingName = "Angle";
                    this.dataGridTextBoxColumn3.NullText = "0.0";
                    this.dataGridTextBoxColumn3.Width = 50;
                    //
                    // dataGridTextBoxColumn4
                    //
                    this.dataGridTextBoxColumn4.Format = "";
                    this.dataGridTextBoxColumn4.FormatInfo = null;
                    this.dataGridTextBoxColumn4.HeaderText = "HostName";
                    this.dataGridTextBoxColumn4.MappingName = "Host Name";
                    this.dataGridTextBoxColumn4.NullText = "(www.yahoo.co.jp)";
                    this.dataGridTextBoxColumn4.Width = 300;
                    //
                    // button1
                    //
                    this.button1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
                    this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.button1.Location = new System.Drawing.Point(484, 378);
                    this.button1.Name = "button1";
                    this.button1.TabIndex = 3;
                    this.button1.Text = "OK";
                    //
                    // button3
                    //
                    this.button3.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
                    this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.button3.Location = new System.Drawing.Point(387, 379);
                    this.button3.Name = "button3";
                    this.button3.TabIndex = 4;
                    this.button3.Text = "Cancel";
                    //
                    // HostsListForm
                    //
                    this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
                    this.ClientSize = new System.Drawing.Size(590, 409);
                    this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.button3,
                                                                  this.button1,
                                                                  this.dataGrid1});
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                    this.Name = "HostsListForm";
                    this.Text = "Ping Radar - Host Table";
                    ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.hostTable)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
                    this.ResumeLayout(false);
    
            }
	

            /// <summary>
            /// Set an array to edit.
            /// </summary>
            /// <param name="item"> an array to edit.</param>
            public void Set(PingBoggyCollection item)
            {
                // Keeps a reference to the given collection, but Get reads back only the table
                // rows.
                this.item = item;
                DataTable table = dataSet1.Tables[0];
                // Clears the rows first, so repeated calls don't pile up rows.
                table.Rows.Clear();

                foreach(PingBoggyItem i in item)
                {
                        // Values go in the table's column order: Name, Host Name, Distance and
                        // Angle, the last two being double columns.
                        object[] o = {i.DisplayName, i.HostName, i.Distance, i.Angle};
                        table.Rows.Add(o);
                }
            }	

            /// <summary>
            /// Get an edited array.
            /// </summary>
            /// <returns>an array edited by datagrid</returns>
            public PingBoggyCollection Get()
            {
                // Reads the grid's edits through the same table that Set filled.
                DataTable table = dataSet1.Tables[0];
                PingBoggyCollection result = new PingBoggyCollection();
                result.Clear();

                for(int i = 0; i < table.Rows.Count; i++)
                {
                    // A row with any empty field is skipped, and the scan goes on with the next row.
                    if (table.Rows[i].ItemArray[0] == System.DBNull.Value || 
                        table.Rows[i].ItemArray[1] == System.DBNull.Value ||
                        table.Rows[i].ItemArray[2] == System.DBNull.Value ||
                        table.Rows[i].ItemArray[3] == System.DBNull.Value) continue;

                    PingBoggyItem pb = new PingBoggyItem();
                    // Distance and Angle sit in the table as boxed doubles, so they are unboxed as
                    // double and then narrowed to float; unboxing straight to float would throw.
                    pb.Set((string)table.Rows[i].ItemArray[0], 
                            (string)table.Rows[i].ItemArray[1],
                            (float)(double)table.Rows[i].ItemArray[2],
                            (float)(double)table.Rows[i].ItemArray[3]);

                    result.Add(pb);
                }
                
                // The caller gets a new collection, and the one passed to Set is left unchanged.
                return result;
            }	
            
	}
}
namespace Velsavex.Windows.Forms
{

	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// 右回りレーダーが舞うパネル。
	/// </summary>
	public class UniDirectionalRadarPanel : PingRadarPanel
	{

		/// <summary>
		/// OnPaint
		///   画面のＴｒａｎｓｌａｔｅを可変レーダー領域の変更に伴って行い，
		///   描画領域をクリアしてからレーダー領域を描画する
		/// </summary>
		/// <param name="pe">PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Draw a circle filling the current rendering area.
			Graphics graph = pe.Graphics;

			// As in PingRadarPanel, the origin is moved to the center before any drawing.
			graph.TranslateTransform(ClientRectangle.Width/2, ClientRectangle.Height/2);

			// Draws the grid, then the sweep line, then the items, so the items paint over both.
			DrawChart(graph);

            DrawWave(graph);

            DrawBoggy(graph);
		}
	
        /// <summary>
        /// パネルに回転する領域を書く
        /// </summary>
        /// <param name="g">Graphics</param>
        protected void DrawWave(System.Drawing.Graphics g)
        {
            // Uses the same radius as the grid, so the sweep line ends on the outer ring.
            int baseRadius = Math.Min(ClientRectangle.Width/2, ClientRectangle.Height/2) - 5;
            Pen pen = new Pen(Color.YellowGreen, 1);
            // The line points at wave × 360 degrees. Wave 0.25 gives cos = 0 and sin = 1, a point
            // straight down at (0, baseRadius), and the line turns clockwise as wave grows.
            g.DrawLine(pen, 0, 0, 
                (float)(baseRadius * Math.Cos(2.0 * Math.PI * wave)) , 
                (float)(baseRadius * Math.Sin(2.0 * Math.PI * wave)));
            pen.Dispose();
        }

        /// <summary>
        /// 機影を飛ばせ〜♪　or 書け〜♪
        /// </summary>
        /// <param name="g">描画先</param>
        protected void DrawBoggy(System.Drawing.Graphics g)
        {           
            int    baseRadius = Math.Min(ClientRectangle.Width/2, ClientRectangle.Height/2) - 5;

            float  normalizeAngle = 0.0F;

            SolidBrush boggyBrush;
            SolidBrush fontBrush = new SolidBrush(FontColor);

            float diameter = 0.0F;
            float boggyX; float boggyY;
            float drawX;  float drawY;
            float scale;
            float alpha;
            // Items here is PingRadarPanel's collection of PingBoggyItem.
            foreach(PingBoggyItem item in Items)
            {
                // Wraps the angle into (0, 360] and writes it back to the item, so painting
                // changes the stored angle: -30 becomes 330, 450 becomes 90 and 0 becomes 360.
                item.Angle = item.Angle % 360.0F;
                while(item.Angle <= 0.0F) item.Angle += 360.0F;
                // A distance below 0, or at or above range, counts as out of range.
                if(item.Distance < 0 || item.Distance >= range)
                {
                    // 範囲外は固定表示
                    diameter = 5.0F;
                    // Out-of-range items are pinned on the outer ring at their angle as a fixed
                    // 5-pixel dot, labeled with the name only, both in OutOfRangeColor.
                    boggyBrush = new System.Drawing.SolidBrush(OutOfRangeColor);
                    boggyX = (float)(baseRadius * Math.Cos(Math.PI * item.Angle / 180.0));
                    boggyY = (float)(baseRadius * Math.Sin(Math.PI * item.Angle / 180.0));
                    g.FillEllipse(boggyBrush, 
                            boggyX - diameter/2, boggyY - diameter/2,
                            diameter, diameter);

                    g.DrawString(item.DisplayName, this.Font, boggyBrush,
                            boggyX, boggyY);
                    boggyBrush.Dispose();
                }
                else
                {
                    // normalizeAngle is how many degrees the sweep has turned since it passed the
                    // item. With wave 0.25 (the sweep at 90), an item at 60 gives 30, while an
                    // item at 120, just ahead of the sweep, gives 360 - 30 = 330.
                    if(item.Angle > wave * 360.0F)
                    {
                        normalizeAngle = 360.0F - (item.Angle - wave * 360.0F);
                    }
                    else if ( item.Angle < wave * 360.0F && item.Distance >= 0 )
                    {
                        normalizeAngle = wave * 360.0F - item.Angle;
                    }
                    
                    // scale falls from 1 just behind the sweep to near 0 just ahead of it. A gap
                    // of 30 gives about 0.917, a dot about 9.2 pixels wide, and a gap of 330 gives
                    // about 0.083, under a pixel.
                    scale = 1.0F - (normalizeAngle)/360.0F;
                    alpha = 10.0F * scale;

                    boggyBrush = new System.Drawing.SolidBrush(BoggyColor);
                    // The position scales the outer radius by distance/range: distance 50 with
                    // range 100 on a 95-pixel radius lands 47.5 pixels from the center.
                    drawX = (float)(baseRadius * (item.Distance/range) * Math.Cos(Math.PI * item.Angle / 180.0));
                    drawY = (float)(baseRadius * (item.Distance/range) * Math.Sin(Math.PI * item.Angle / 180.0));
                    g.FillEllipse(boggyBrush, 
                            drawX - alpha/2, drawY - alpha/2,
                            alpha, alpha);

                    // The label adds the distance cut down to an int, so 42.7 shows as Name-42.
                    g.DrawString(item.DisplayName + "-" + (int)item.Distance, this.Font, fontBrush,
                            drawX, drawY);
                    boggyBrush.Dispose();
                }
            }
            fontBrush.Dispose();
        }
	}
}
namespace Velsavex.Windows.Forms
{

	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// 360°レーダーが舞うパネル。
	/// </summary>
	public class OmniDirectionalRadarPanel : PingRadarPanel
	{

		/// <summary>
		/// OnPaint
		///   画面のＴｒａｎｓｌａｔｅを可変レーダー領域の変更に伴って行い，
		///   描画領域をクリアしてからレーダー領域を描画する
		/// </summary>
		/// <param name="pe">PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Draw a circle filling the current rendering area.
			Graphics graph = pe.Graphics;
				
			// As in PingRadarPanel, the origin is moved to the center before any drawing.
			graph.TranslateTransform(ClientRectangle.Width/2, ClientRectangle.Height/2);

			// Draws the grid, then the ring, then the items, so the items paint over both.
			DrawChart(graph);

			DrawWave(graph);

			DrawBoggy(graph);
		}        
        
        /// <summary>
        /// パネルに回転する領域を書く
        /// </summary>
        /// <param name="g">Graphics</param>
        protected void DrawWave(System.Drawing.Graphics g)
        {
            int baseRadius = Math.Min(ClientRectangle.Width/2, ClientRectangle.Height/2) - 5;
            Pen pen = new Pen(Color.YellowGreen, 1);
            // The ring's radius is the wave fraction of the outer radius, so each cycle it grows
            // from the center to the outer ring and then starts again at the center.
            float drawRadius = wave * baseRadius;
 			g.DrawEllipse(pen, -drawRadius, -drawRadius, drawRadius * 2, drawRadius * 2);
            pen.Dispose();
        }

        /// <summary>
        /// 機影を飛ばせ〜♪　or 書け〜♪
        /// </summary>
        /// <param name="g">描画先</param>
        protected void DrawBoggy(System.Drawing.Graphics g)
        {           
            int    baseRadius = Math.Min(ClientRectangle.Width/2, ClientRectangle.Height/2) - 5;

            float  normalizeAngle = 0.0F;

            SolidBrush boggyBrush;
            SolidBrush fontBrush = new SolidBrush(FontColor);

            float diameter = 0.0F;
            float boggyX; float boggyY;
            float drawX, drawY;
            // Angles are used as stored, without the wrap done in the unidirectional panel; cos
            // and sin accept any angle.
            foreach(BoggyItem item in Items)
            {
                // Out-of-range items are pinned on the outer ring in OutOfRangeColor, as in the
                // unidirectional panel.
                if(item.Distance < 0.0F || item.Distance >= range)
                {
                    // 範囲外は固定表示
                    diameter = 5.0F;
                    boggyBrush = new System.Drawing.SolidBrush(OutOfRangeColor);
                    boggyX = (float)(baseRadius * Math.Cos(Math.PI * item.Angle / 180.0));
                    boggyY = (float)(baseRadius * Math.Sin(Math.PI * item.Angle / 180.0));
                    g.FillEllipse(boggyBrush, 
                            boggyX - diameter/2, boggyY - diameter/2,
                            diameter, diameter);

                    g.DrawString(item.DisplayName, this.Font, boggyBrush,
                            boggyX, boggyY);
                    boggyBrush.Dispose();
                }
                else
                {
                    // Here the gap is in distance units: how far the ring has moved outward past
                    // the item. With range 100 and wave 0.5 (the ring at 50), an item at 30 gives
                    // 20, while an item at 70, still outside the ring, gives 100 - 20 = 80.
                    if(item.Distance > wave * range)
                    {
                        normalizeAngle = range - (item.Distance - wave * range);
                    }
                    else if ( item.Distance < wave * range && item.Distance >= 0 )
                    {
                        normalizeAngle = wave * range - item.Distance;
                    }

                    // For those two items, scale is 0.8 and 0.2, giving dots 8 and 2 pixels wide,
                    // so items the ring has just passed draw largest.
                    float scale = (range - normalizeAngle)/range;
                    float alpha = 10.0F * scale;

                    boggyBrush = new System.Drawing.SolidBrush(BoggyColor);
                    // The position scales the outer radius by distance/range at the item's angle,
                    // as in the unidirectional panel.
                    drawX = (float)(baseRadius * (item.Distance/range) * Math.Cos(Math.PI * item.Angle / 180.0));
                    drawY = (float)(baseRadius * (item.Distance/range) * Math.Sin(Math.PI * item.Angle / 180.0));
                    g.FillEllipse(boggyBrush, 
                            drawX - alpha/2, drawY - alpha/2,
                            alpha, alpha);

                    g.DrawString(item.DisplayName + "-" + (int)item.Distance, this.Font, fontBrush,
                            drawX, drawY);
                    boggyBrush.Dispose();
                }
            }
            fontBrush.Dispose();
        }

        /// <summary>
        /// Runs the RadarPanel setup that creates the timer, so Sweep and WaveSpeed work on this
        /// panel.
        /// </summary>
        public OmniDirectionalRadarPanel() : base()
        {
        }

	}
}
