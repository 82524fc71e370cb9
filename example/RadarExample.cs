/*
 * Shows a clockwise radar panel and a 360° radar panel side by side on a 600×300 form, each
 * 300×300 on black. InitializeComponent places both panels and passes each to SetUp. SetUp fills
 * each panel with the same four targets, attaches a right-click menu for the hosts dialog,
 * opening, saving and saving as, and then switches its sweep on.
 */
namespace Velsavex.Windows.Forms
{

	using System;
	using System.Windows.Forms;

	/// <summary>
	/// 右回りレーダーと360°レーダーを並べて動かす例のフォーム
	/// </summary>
	public class RadarExampleForm : System.Windows.Forms.Form
	{
		private Velsavex.Windows.Forms.UniDirectionalRadarPanel uniDirectionalRadarPanel1;
		private Velsavex.Windows.Forms.OmniDirectionalRadarPanel omniDirectionalRadarPanel1;

		public RadarExampleForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// パネルを並べ、機影を設定してスウィープを開始する
		/// </summary>
		private void InitializeComponent()
		{
			this.uniDirectionalRadarPanel1 = new Velsavex.Windows.Forms.UniDirectionalRadarPanel();
			this.omniDirectionalRadarPanel1 = new Velsavex.Windows.Forms.OmniDirectionalRadarPanel();
			this.SuspendLayout();
			//
			// uniDirectionalRadarPanel1
			//
			this.uniDirectionalRadarPanel1.Location = new System.Drawing.Point(0, 0);
			this.uniDirectionalRadarPanel1.Name = "uniDirectionalRadarPanel1";
			this.SetUp(this.uniDirectionalRadarPanel1);
			//
			// omniDirectionalRadarPanel1
			//
			this.omniDirectionalRadarPanel1.Location = new System.Drawing.Point(300, 0);
			this.omniDirectionalRadarPanel1.Name = "omniDirectionalRadarPanel1";
			this.SetUp(this.omniDirectionalRadarPanel1);
			//
			// RadarExampleForm
			//
			this.ClientSize = new System.Drawing.Size(600, 300);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
										this.uniDirectionalRadarPanel1,
										this.omniDirectionalRadarPanel1});
			this.Name = "RadarExampleForm";
			this.Text = "Ping Radar";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 機影と右クリックメニューを設定してスウィープを開始する
		/// </summary>
		/// <param name="panel">設定するパネル</param>
		private void SetUp(PingRadarPanel panel)
		{
			panel.Size = new System.Drawing.Size(300, 300);
			panel.BackColor = System.Drawing.Color.Black;
			PingBoggyItem[] items = new PingBoggyItem[4];
			string[] names = {"Router", "Server", "Far", "Printer"};
			float[] distances = {30.0F, 60.0F, 150.0F, 85.0F};
			for(int i = 0; i < items.Length; i++)
			{
				items[i] = new PingBoggyItem();
				// Angles step 90° from 40°, giving 40, 130, 220 and 310, and every target uses
				// localhost as its host name.
				items[i].Set(names[i], "localhost", distances[i], 90.0F * i + 40.0F);
			}
			panel.Items.AddRange(items);

			ContextMenu menu = new ContextMenu();
			menu.MenuItems.Add("Hosts...", delegate { panel.ShowEditDialog(); });
			menu.MenuItems.Add("Open...", delegate { panel.LoadFrom(); });
			menu.MenuItems.Add("Save", delegate { panel.Save(); });
			menu.MenuItems.Add("Save As...", delegate { panel.SaveAs(); });
			panel.ContextMenu = menu;
			panel.Sweep = true;
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new RadarExampleForm());
		}
	}
}
