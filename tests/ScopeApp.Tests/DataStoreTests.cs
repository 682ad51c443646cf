/*
 * Round-trips an EntryDataStore through its file formats. Each test builds a fresh store with
 * NewStore, usually fills one record through StoreWithRecord, and saves to a fixed name in the
 * temp folder. It then either loads the file into a second fresh store or reads the written text
 * back. Samples reads a channel through its float enumerator, so stored doubles come back as
 * floats and are compared as floats. The last test drives the DataBlockDebuger window instead,
 * reaching its controls by field name through WindowJobTests.Field.
 */
using System.IO;
using System.Linq;
using DataStore;
using DataStore.DataBlock;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.Settings;
using Xunit;

public class DataStoreTests
{
    /// <summary>
    /// Passed to every save and load here; the text export is expected to carry it on its first
    /// line.
    /// </summary>
    const string Header = "eDAQ, Sweeps 1, File format 01.00";

    // A store after File/New, as the management layer sets it up.
    static EntryDataStore NewStore()
    {
        var store = new EntryDataStore(null, new RecordingSettings(null));
        store.NewFile(2, false);
        return store;
    }

    // A new store holding one record whose virtual channels 0, 1 … read hardware channels 0, 1 ….
    static EntryDataStore StoreWithRecord(params double[][] samples)
    {
        var store = NewStore();
        // The returned index is discarded, because the tests and Samples reach the record again as
        // record 0.
        IRecord record = store.CreateNewRecord(out _, RecordCreateMode.NormalE);
        for (int c = 0; c < samples.Length; c++)
        {
            // Virtual channel c is mapped to hardware channel c, and the samples go to the
            // hardware channel's data; Samples later opens the same data with Open_ExistingE.
            var hw = new HardwareClientChannelIndex(c);
            record.CreateNewChannel(null, new VirtualChannelIndex(c), hw);
            record.GetHardWareChannelData(hw, ObjectCreationE.Open_CreateE).AddData(new NewSamples(hw, samples[c]));
        }
        return store;
    }

    static float[] Samples(EntryDataStore store, int hw)
    {
        // Always reads record 0, so it suits stores that hold the one record these tests make.
        var data = store.GetRecord(0).GetHardWareChannelData(new HardwareClientChannelIndex(hw), ObjectCreationE.Open_ExistingE);
        var samples = data.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default);
        // The array holds as many floats as TotalNumberOfSamples reports, each taken in turn by
        // GetSampleAndMove.
        return Enumerable.Range(0, (int)samples.TotalNumberOfSamples()).Select(i => samples.GetSampleAndMove()).ToArray();
    }

    [Fact]
    public void RecordWithTwoChannelsIsSavedAndLoadedBack()
    {
        // ch0 is 0, 0.5, 1 … 2499.5; a float holds each of these halves exactly, so the float
        // comparison after loading is exact.
        double[] ch0 = Enumerable.Range(0, 5000).Select(i => i * 0.5).ToArray();
        var store = StoreWithRecord(ch0, new double[] { -1, 2.25, 3 });
        store.SamplingMode = CloverSamplingMode.ChartModeE;
        store.GetRecord(0).ScanSettings.PageName = "First scan";
        store.GlobalSettingForChannels.ChannelGlobalSetting(new VirtualChannelIndex(1)).ChannelNames = "Pressure";
        string file = Path.Combine(Path.GetTempPath(), "datastore_test.edswp");

        // Besides the file name, this save differs from the settings-file test's save only in its
        // fifth argument, false here and true there.
        Assert.True(store.SaveFile(12, DataFileAccess.ScopeEdaq, Header, file, false, out _, false));
        var loaded = NewStore();
        ObjectFactoryBank.Instance.ResetSettings();
        Assert.True(loaded.LoadFile(12, DataFileAccess.ScopeEdaq, Header, file, out _));

        Assert.Equal("Pressure", loaded.GlobalSettingForChannels.ChannelGlobalSetting(new VirtualChannelIndex(1)).ChannelNames);
        Assert.Equal(1, loaded.NumberOfRecords);
        // Samples yields floats, so ch0 is narrowed the same way before comparing.
        Assert.Equal(ch0.Select(v => (float)v), Samples(loaded, 0));
        // A long scan's chart reads it in means of 5 samples: 0, 0.5, 1, 1.5 and 2 give 1.
        var data = loaded.GetRecord(0).GetHardWareChannelData(new HardwareClientChannelIndex(0), ObjectCreationE.Open_ExistingE);
        Assert.Equal(1f, new EnumeratorDecimation(data.GetFloatEnumerator(null, 0, RecordVChannelIndex.Default), 5).GetSample(0));
        Assert.Equal(new float[] { -1, 2.25f, 3 }, Samples(loaded, 1));
        // The virtual-to-hardware mapping survives the file: virtual channel 1 still reads
        // hardware channel 1.
        Assert.Equal(new HardwareClientChannelIndex(1), loaded.GetRecord(0).GetChannelInfo(new VirtualChannelIndex(1), ObjectCreationE.Open_ExistingE).HardWareChannelNumber);
        Assert.Equal("First scan", loaded.GetRecord(0).ScanSettings.PageName);
        Assert.Equal(CloverSamplingMode.ChartModeE, loaded.SamplingMode);
    }

    [Fact]
    public void SettingsFileKeepsSettingsButNoRecords()
    {
        var store = StoreWithRecord(new double[] { 1, 2 });
        store.SamplingMode = CloverSamplingMode.ZeroModeE;
        string file = Path.Combine(Path.GetTempPath(), "datastore_test.edswpset");

        Assert.True(store.SaveFile(12, DataFileAccess.ScopeEdaq, Header, file, true, out _, false));
        var loaded = NewStore();
        Assert.True(loaded.LoadFile(12, DataFileAccess.ScopeEdaq, Header, file, out _));

        // The record StoreWithRecord added is absent after loading, while the sampling mode is
        // kept.
        Assert.Equal(0, loaded.NumberOfRecords);
        Assert.Equal(CloverSamplingMode.ZeroModeE, loaded.SamplingMode);
    }

    [Fact]
    public void RecordIsExportedAsText()
    {
        // Invariant culture makes the exported decimals use a point, as the expected lines below
        // spell them; the setter changes only the current thread's culture.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        var store = StoreWithRecord(new double[] { 1.5, 2.5, 3.5 }, new double[] { 10, 20, 30 });
        // The layout is read from the store, changed and handed back with SetExportList: all
        // records, both channels, no time column, tab-delimited.
        RecordSLayoutI layout = store.GetExportList();
        layout.AllRecords = true;
        layout.TimeColumn = false;
        layout.ChannelArrary = new[] { true, true };
        layout.Delimiters = "\t";
        store.SetExportList(layout);
        string file = Path.Combine(Path.GetTempPath(), "datastore_test.txt");

        Assert.True(store.SaveTextFile(12, DataFileAccess.ScopeEdaq, Header, file, out _));

        string[] lines = File.ReadAllLines(file);
        Assert.Contains(Header, lines[0]);
        // The scan heading gives the scan number 1 and its 3 samples.
        Assert.Contains(lines, l => l.StartsWith("Scan\t1\tTotal samples\t3"));
        Assert.Contains(lines, l => l.StartsWith("Channel 1\tChannel 2"));
        // One row per sample, channels side by side, four decimals each; TrimEnd strips trailing
        // whitespace, a trailing tab included.
        Assert.Equal(new[] { "1.5000\t10.0000", "2.5000\t20.0000", "3.5000\t30.0000" }, lines.Skip(lines.Length - 3).Select(l => l.TrimEnd()));
    }

    [Fact]
    public void DataBlocksWindowListsTheChannelsAndLoadsTheSamplesOfTheRowsHardwareChannel()
    {
        // Virtual channel 0 reads hardware channel 1 and virtual channel 1 reads hardware channel 0.
        var store = NewStore();
        IRecord record = store.CreateNewRecord(out _, RecordCreateMode.NormalE);
        // Each tuple is (virtual, hardware, value); the mapping is crossed, and both samples of a
        // channel hold the same value.
        foreach (var (v, hw, value) in new[] { (0, 1, 7.5), (1, 0, -1.0) })
        {
            var hwIndex = new HardwareClientChannelIndex(hw);
            record.CreateNewChannel(null, new VirtualChannelIndex(v), hwIndex);
            record.GetHardWareChannelData(hwIndex, ObjectCreationE.Open_CreateE).AddData(new NewSamples(hwIndex, new[] { value, value }));
        }
        using (var window = new DataBlockDebuger(store))
        {
            window.Show();
            var grid = WindowJobTests.Field<System.Windows.Forms.DataGridView>(window, "dataGridView1");
            // Row 0's first two cells must read "0" and "1"; by the mapping above, 1 is virtual
            // channel 0's hardware channel.
            Assert.Equal(new[] { "0", "1" }, grid.Rows[0].Cells.Cast<System.Windows.Forms.DataGridViewCell>().Take(2).Select(c => c.Value.ToString()));
            grid.Rows[0].Selected = true;
            WindowJobTests.Field<System.Windows.Forms.Button>(window, "LoadDataButton").PerformClick();
            var points = WindowJobTests.Field<System.Windows.Forms.DataGridView>(window, "DataPointsGridView");
            // 7.5 is hardware channel 1's value and hardware channel 0 holds -1.0, so loading by
            // virtual index instead of the row's hardware channel would show -1.
            Assert.Equal("7.5", points.Rows[0].Cells[4].Value.ToString());
        }
    }
}
