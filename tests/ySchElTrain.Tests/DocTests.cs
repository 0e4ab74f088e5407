using System;
using System.Collections;
using System.IO;
using ySchElTrain;
using Xunit;

namespace ySchElTrain.Tests
{
	public class DocTests
	{
		/// <summary>
		/// Each string is a mode followed by stop=time pairs, separated by '|'.
		/// </summary>
		static yETrDoc Load(params string[] trains)
		{
			yETrDoc doc = new yETrDoc();
			Assert.True(doc.Load(Ui.WriteTimetable("doc", trains)));
			return doc;
		}

		[Fact]
		public void LoadSkipsAStopWithABadTimeAndThrowsOnATrainMissingAnAttribute()
		{
			// 25:99 is no valid time, so stop B is dropped and C becomes the second point.
			yETrDoc doc = Load("ежедневно|A=06:00|B=25:99|C=07:00");
			yTrain train = (yTrain)doc.m_aTrains[0];
			Assert.Equal(2, train.m_aPoints.Count);
			Assert.Equal("C", ((yTrainPoint)train.m_aPoints[1]).Name);

			string file = Path.Combine(Ui.Dir, "noattr.et1");
			// A train element lacking a required attribute makes Load throw rather than return
			// false.
			File.WriteAllText(file, "<t><items><train id=\"1\" name=\"1\" mode=\"m\" from=\"A\"><point name=\"A\" start_time=\"06:00\"/></train></items></t>");
			Assert.ThrowsAny<Exception>(() => new yETrDoc().Load(file));
		}

		[Fact]
		public void StationsAreSortedAndDistinct()
		{
			// Names from both trains come out sorted, each only once.
			yETrDoc doc = Load("m|Б=06:00|А=07:00", "m|В=08:00|Б=09:00|А=10:00");
			Assert.Equal(new object[] { "А", "Б", "В" }, doc.GetAllPoints().ToArray());
		}

		[Fact]
		public void PointsABNeedBAfterA()
		{
			yETrDoc doc = Load("m|А=06:00|Б=07:00|В=08:00");
			yTrain train = (yTrain)doc.m_aTrains[0];
			yTrainPoint a, b;
			Assert.True(train.GetPointsAB("Б", "В", out a, out b));
			Assert.Equal("Б", a.Name);
			Assert.Equal("В", b.Name);
			// A and B in reverse order, the same stop twice and an unknown stop all fail.
			Assert.False(train.GetPointsAB("В", "А", out a, out b));
			Assert.False(train.GetPointsAB("Б", "Б", out a, out b));
			Assert.False(train.GetPointsAB("Г", "В", out a, out b));
			Assert.Empty(doc.GetTrainByPointsAB("В", "А"));
		}

		[Fact]
		public void MinuteCountsWrapAroundMidnight()
		{
			DateTime t2200 = DateTime.Parse("22:00"), t0100 = DateTime.Parse("01:00"), t2300 = DateTime.Parse("23:00");
			// GetMinuteMore(x, y) counts minutes forward from y to x, and GetMinuteLess(x, y)
			// forward from x to y, wrapping at midnight: 22:00 to 01:00 is 180.
			Assert.Equal(60, yTrainPoint.GetMinuteMore(t2300, t2200));
			Assert.Equal(180, yTrainPoint.GetMinuteMore(t0100, t2200));
			Assert.Equal(180, yTrainPoint.GetMinuteLess(t2200, t0100));
			Assert.Equal(60, yTrainPoint.GetMinuteLess(t2200, t2300));
		}

		[Fact]
		public void SettingsSurviveAMissingOrBrokenFileAndAreKeptAfterSave()
		{
			string file = Path.Combine(Ui.Dir, "settings.xml");
			Directory.CreateDirectory(Ui.Dir);
			File.Delete(file);
			// A missing file reads every value as "".
			Assert.Equal("", new yXMLAppSettings(file).GetNamedValue("common", "point_before", true));

			// Truncated XML also reads as empty, and Save still writes a file that loads back.
			File.WriteAllText(file, "<settings><common>");
			yXMLAppSettings settings = new yXMLAppSettings(file);
			Assert.Equal("", settings.GetNamedValue("common", "point_before", false));
			settings.SetNamedValue("common", "point_before", "45");
			settings.SetNamedValue("Пригород", "point_a", "Химки");
			settings.Save();

			settings = new yXMLAppSettings(file);
			Assert.Equal("45", settings.GetNamedValue("common", "point_before", false));
			Assert.Equal("Химки", settings.GetNamedValue("Пригород", "point_a", false));
		}
	}
}
