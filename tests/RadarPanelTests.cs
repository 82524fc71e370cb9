/*
 * Checks the radar panels, the host dialog and the XML file through real Windows Forms calls, each
 * test running in a fresh temporary working directory. Panel and Item build fixtures. Paint
 * renders a panel into a bitmap, and Count samples its colours at points worked out from a
 * 95-pixel radius around (100, 100). WithModal and PumpUntil drive the message loop so modal
 * windows and the sweep timer run during a test. The Wave field reads or sets the sweep position
 * directly.
 */
namespace Velsavex.Windows.Forms.Tests
{

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml;
	using Xunit;

	/// <summary>
	/// What the radar panels, the host table dialog and the XML file do, run the way a
	/// Windows Forms program uses them.
	/// </summary>
	public class RadarPanelTests : IDisposable
	{
		/// <summary>
		/// Working directory of the test run, put back after each test
		/// </summary>
		private string oldDirectory = Environment.CurrentDirectory;

		/// <summary>
		/// Empty working directory of this test
		/// </summary>
		private string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		/// <summary>
		/// Save writes PingRadar.xml to the working directory, so an empty folder per test keeps
		/// each test's file apart and lets the missing-file test find nothing.
		/// </summary>
		public RadarPanelTests()
		{
			Directory.CreateDirectory(directory);
			Environment.CurrentDirectory = directory;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDirectory;
			Directory.Delete(directory, true);
		}

		/// <summary>
		/// A 200×200 panel, radius 95 around (100, 100), on black, holding the given targets
		/// </summary>
		private static T Panel<T>(params PingBoggyItem[] items) where T : PingRadarPanel, new()
		{
			T panel = new T();
			panel.Size = new Size(200, 200);
			panel.BackColor = Color.Black;
			panel.Items.AddRange(items);
			return panel;
		}

		/// <summary>
		/// A target whose host name is its name followed by ".example"
		/// </summary>
		private static PingBoggyItem Item(string name, float distance, float angle)
		{
			PingBoggyItem item = new PingBoggyItem();
			item.Set(name, name + ".example", distance, angle);
			return item;
		}

		/// <summary>
		/// The panel's protected sweep position
		/// </summary>
		private static readonly FieldInfo Wave = typeof(RadarPanel).GetField("wave", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>
		/// What the panel paints, drawn into a bitmap of its size
		/// </summary>
		private static Bitmap Paint(Control panel)
		{
			Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
			panel.DrawToBitmap(bitmap, new Rectangle(0, 0, panel.Width, panel.Height));
			return bitmap;
		}

		/// <summary>
		/// Number of pixels of the given colour within r pixels of (x, y)
		/// </summary>
		private static int Count(Bitmap bitmap, double x, double y, int r, Color color)
		{
			// The area checked is the square of side 2r + 1 around x and y truncated to integers,
			// so r = 0 tests one pixel and r = 1 tests nine; colours compare by ARGB value.
			int count = 0;
			for(int i = (int)x - r; i <= (int)x + r; i++)
				for(int j = (int)y - r; j <= (int)y + r; j++)
					if(bitmap.GetPixel(i, j).ToArgb() == color.ToArgb()) count++;
			return count;
		}

		/// <summary>
		/// Runs action while a timer answers each modal window that it opens
		/// </summary>
		private static List<Form> WithModal(Action action, Action<Form> answer)
		{
			List<Form> seen = new List<Form>();
			// A Windows Forms timer ticks through the message loop, which a modal window keeps
			// pumping while action blocks, so the handler runs while that window is open.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				List<Form> open = new List<Form>();
				foreach(Form form in Application.OpenForms) open.Add(form);
				foreach(Form form in open)
				{
					// seen keeps each modal form from being answered again on later ticks and is
					// returned so tests can count the windows that opened.
					if(form.Modal && !seen.Contains(form))
					{
						seen.Add(form);
						answer(form);
					}
				}
			};
			timer.Start();
			action();
			timer.Dispose();
			return seen;
		}

		/// <summary>
		/// Pumps messages until done holds, for two seconds at most
		/// </summary>
		private static void PumpUntil(Func<bool> done)
		{
			// DoEvents lets timer ticks run on this thread; the two-second cap stops a condition
			// that never holds from hanging the test, and the short sleep avoids a busy loop.
			DateTime end = DateTime.Now.AddSeconds(2);
			while(!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		[Fact]
		public void ClockwisePanelPaintsGridSweepAndTargets()
		{
			// The sweep is at 0°: the item at 350° was passed 10° ago, the one at 10° is 10° ahead.
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>(Item("A", 50, 350), Item("B", 50, 10));
			Bitmap bitmap = Paint(panel);

			Assert.Equal(1, Count(bitmap, 100, 170, 0, Color.Green));
			Assert.True(Count(bitmap, 100 + 95 * Math.Cos(Math.PI / 4), 100 + 95 * Math.Sin(Math.PI / 4), 1, Color.Green) > 0);
			Assert.True(Count(bitmap, 145, 102, 12, Color.Cyan) > 0);
			Assert.Equal(1, Count(bitmap, 185, 100, 0, Color.YellowGreen));
			// A at 350° and distance 50 of range 100 sits 47.5 pixels out, at (100 + 47.5
			// cos(−10°), 100 + 47.5 sin(−10°)) ≈ (146.8, 91.8), so angles run from +x with y
			// pointing down; just passed, it shows over 40 magenta pixels.
			Assert.True(Count(bitmap, 146.8, 91.8, 4, Color.Magenta) > 40);
			// B mirrors A at 10°, y ≈ 108.2, and being ahead of the sweep it shows almost no
			// magenta.
			Assert.True(Count(bitmap, 146.8, 108.2, 4, Color.Magenta) < 3);
		}

		[Fact]
		public void OmniPanelPaintsRingAndFadesTargetsBehindIt()
		{
			// With the ring front at 50 of range 100, the item at 30 is 20 behind it, the one at 70
			// is 80 behind.
			OmniDirectionalRadarPanel panel = Panel<OmniDirectionalRadarPanel>(Item("A", 30, 90), Item("B", 70, 270));
			// Setting wave to 0.5 puts the ring front at 0.5 × 95 = 47.5 pixels.
			Wave.SetValue(panel, 0.5F);
			Bitmap bitmap = Paint(panel);

			Assert.True(Count(bitmap, 100 + 47.5 * Math.Cos(Math.PI / 4), 100 + 47.5 * Math.Sin(Math.PI / 4), 1, Color.YellowGreen) > 0);
			// A at 30 of 100 and 90° lands at y = 100 + 0.3 × 95 = 128.5; 20 behind the ring, it
			// keeps over 25 magenta pixels.
			Assert.True(Count(bitmap, 100, 128.5, 4, Color.Magenta) > 25);
			// B at 70 and 270° lands at y = 100 − 0.7 × 95 = 33.5 and, 80 behind, has faded below
			// 10.
			Assert.True(Count(bitmap, 100, 33.5, 4, Color.Magenta) < 10);
		}

		[Theory]
		[InlineData(typeof(UniDirectionalRadarPanel))]
		[InlineData(typeof(OmniDirectionalRadarPanel))]
		public void OutOfRangeTargetsSitOnTheOuterRing(Type type)
		{
			PingRadarPanel panel = (PingRadarPanel)Activator.CreateInstance(type);
			panel.Size = new Size(200, 200);
			panel.Items.AddRange(new PingBoggyItem[] { Item("N", -1, 90), Item("R", 100, 180), Item("I", 99, 270) });
			Wave.SetValue(panel, 0.99F);
			Bitmap bitmap = Paint(panel);

			// N has a negative distance and R a distance equal to the range; both are drawn red on
			// the 95-pixel ring, N at 90° near (100, 195) and R at 180° near (5, 100).
			Assert.True(Count(bitmap, 100, 195, 1, Color.Red) > 0);
			Assert.True(Count(bitmap, 5, 99, 1, Color.Red) > 0);
			Assert.Equal(0, Count(bitmap, 100, 5, 2, Color.Red));
			Assert.True(Count(bitmap, 100, 6, 2, Color.Magenta) > 0);
		}

		[Fact]
		public void ClockwisePanelNormalizesAnglesInPlace()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>(Item("A", 50, -90), Item("B", 50, 0));
			Paint(panel);

			// Painting rewrites the stored angles: −90 becomes 270 and 0 becomes 360.
			Assert.Equal(270F, panel.Items[0].Angle);
			Assert.Equal(360F, panel.Items[1].Angle);
		}

		[Fact]
		public void SweepStepsTheWaveOnlyWhileOn()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>();
			panel.WaveSpeed = 10;
			panel.SweepStep = 0.1F;
			panel.Sweep = true;
			PumpUntil(delegate { return (float)Wave.GetValue(panel) >= 0.25F; });
			panel.Sweep = false;
			float wave = (float)Wave.GetValue(panel);
			// Pumps for the full two seconds so that any further tick would have time to move the
			// wave.
			PumpUntil(delegate { return false; });

			// The upper bound allows a few ticks past 0.25 before Sweep was turned off.
			Assert.InRange(wave, 0.25F, 0.95F);
			Assert.Equal(wave, (float)Wave.GetValue(panel));
		}

		[Fact]
		public void WaveGoesBackToZeroAtOne()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>();
			Wave.SetValue(panel, 0.9F);
			panel.WaveSpeed = 10;
			panel.SweepStep = 0.2F;
			panel.Sweep = true;
			PumpUntil(delegate { return (float)Wave.GetValue(panel) != 0.9F; });
			panel.Sweep = false;

			// 0.9 + 0.2 would be 1.1, yet the wave comes back as exactly 0 rather than 0.1.
			Assert.Equal(0F, (float)Wave.GetValue(panel));
		}

		[Fact]
		public void EditDialogOkReplacesItems()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>(Item("A", 50, 90));
			// The answer sets the first row's Distance cell in the dialog's table to 10.0, then
			// closes the dialog with OK.
			List<Form> dialogs = WithModal(panel.ShowEditDialog, delegate(Form form)
			{
				((HostsListForm)form).hostTable.Rows[0]["Distance"] = 10.0;
				form.DialogResult = DialogResult.OK;
			});

			Assert.Single(dialogs);
			// OK copies the edited row back, and the host name survives the trip through the
			// table.
			Assert.Equal(10F, panel.Items[0].Distance);
			Assert.Equal("A.example", panel.Items[0].HostName);
		}

		[Fact]
		public void EditDialogCancelKeepsItems()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>(Item("A", 50, 90));
			PingBoggyCollection items = panel.Items;
			WithModal(panel.ShowEditDialog, delegate(Form form)
			{
				((HostsListForm)form).hostTable.Rows[0]["Distance"] = 10.0;
				form.DialogResult = DialogResult.Cancel;
			});

			// Cancel leaves the very same collection instance with its old distance.
			Assert.Same(items, panel.Items);
			Assert.Equal(50F, panel.Items[0].Distance);
		}

		[Fact]
		public void HostTableGetSkipsIncompleteRowsOnly()
		{
			PingBoggyItem noHost = new PingBoggyItem();
			// The three-argument Set gives no host name, and Get drops that row while keeping the
			// other two in order.
			noHost.Set("X", 10, 20);
			PingBoggyCollection items = new PingBoggyCollection();
			items.AddRange(new PingBoggyItem[] { noHost, Item("A", 30, 40), Item("B", 50, 60) });
			HostsListForm form = new HostsListForm();
			form.Set(items);
			PingBoggyCollection result = form.Get();

			Assert.Equal(2, result.Count);
			Assert.Equal(new object[] { "A", "A.example", 30F, 40F },
				new object[] { result[0].DisplayName, result[0].HostName, result[0].Distance, result[0].Angle });
			Assert.Equal(new object[] { "B", "B.example", 50F, 60F },
				new object[] { result[1].DisplayName, result[1].HostName, result[1].Distance, result[1].Angle });
		}

		[Fact]
		public void SaveWritesRangeAndItemsToPingRadarXml()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>(Item("A", 50, 90));
			panel.Range = 200;
			panel.Save();

			XmlDocument document = new XmlDocument();
			document.Load(Path.Combine(directory, "PingRadar.xml"));
			Assert.Equal("200", document.SelectSingleNode("/PingRadar/Range").InnerText);
			XmlNode data = document.SelectSingleNode("/PingRadar/PingRadarArrayList/PingRadarData");
			Assert.Equal("A|90|50|A.example", data["DisplayName"].InnerText + "|" + data["Angle"].InnerText
				+ "|" + data["Distance"].InnerText + "|" + data["HostName"].InnerText);
		}

		[Fact]
		public void LoadReadsBackWhatSaveWrote()
		{
			UniDirectionalRadarPanel saved = Panel<UniDirectionalRadarPanel>(Item("A", 50, 90), Item("B", 150, 45));
			saved.Range = 200;
			saved.Save();
			// The loading panel is of the other kind and already holds an Old target, which Load
			// replaces with the two saved ones.
			OmniDirectionalRadarPanel loaded = Panel<OmniDirectionalRadarPanel>(Item("Old", 1, 1));
			loaded.Load();

			Assert.Equal(200F, loaded.Range);
			Assert.Equal(2, loaded.Items.Count);
			Assert.Equal("B", loaded.Items[1].DisplayName);
			Assert.Equal("B.example", loaded.Items[1].HostName);
			Assert.Equal(150F, loaded.Items[1].Distance);
			Assert.Equal(45F, loaded.Items[1].Angle);
		}

		[Fact]
		public void LoadOfAMissingFileShowsAWarning()
		{
			UniDirectionalRadarPanel panel = Panel<UniDirectionalRadarPanel>();
			// The working directory is empty, so Load finds no file and shows one modal window
			// captioned PingRadar, which the answer closes.
			List<Form> boxes = WithModal(panel.Load, delegate(Form form) { form.Close(); });

			Assert.Single(boxes);
			Assert.Equal("PingRadar", boxes[0].Text);
		}

		[Fact]
		public void CollectionsAndContainerServeCallers()
		{
			BoggyItem plain = new BoggyItem();
			plain.Set("P", 10, 20);
			BoggyCollection boggies = new BoggyCollection();
			// AddRange takes a null entry, which reads back as an item named No name.
			boggies.AddRange(new BoggyItem[] { plain, null });
			PingBoggyCollection pings = new PingBoggyCollection();
			pings.AddRange(new PingBoggyItem[] { Item("A", 30, 40) });
			Container container = new Container();
			// Disposing the container also disposes the panel built with it.
			RadarPanel panel = new RadarPanel(container);
			container.Dispose();

			Assert.Equal("P", boggies[0].DisplayName);
			Assert.Equal("No name", boggies[1].DisplayName);
			Assert.Equal("A.example", pings[0].HostName);
			Assert.True(panel.IsDisposed);
		}
	}
}
