/*
 * Exercises the WorkArea and OrderNumber handles over a small dBASE table that is built fresh in
 * its own temp folder for each test. The constructor writes four rows so that index order can be
 * seen: by CODE descending, the first row is ENV with b and the next is DOS; by PARAM1+CODE
 * ascending, the first row is a. Dispose closes every open area and makes the program folder
 * current again.
 */
using System;
using System.IO;
using Apollo;
using Xunit;

namespace ComWin32V2.Tests
{
    /// <summary>
    /// Les handles WorkArea et OrderNumber.
    /// </summary>
    public class ApolloTests : IDisposable
    {
        public ApolloTests()
        {
            // The GUID suffix gives each test its own folder, so table.dbf and copie.dbf start
            // absent.
            string dossier = Path.Combine(Path.GetTempPath(), "apollo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            Directory.SetCurrentDirectory(dossier);
            Station.EcrireTable("table.dbf", new[] { "ENV", "b" }, new[] { "DOS", "x" }, new[] { "ENV", "a" }, new[] { "CON", "c" });
        }

        public void Dispose()
        {
            sde50.CloseAll();
            Directory.SetCurrentDirectory(Station.Programme);
        }

        [Fact]
        public void LesHandlesDeZoneEtDOrdre()
        {
            File.Copy("table.dbf", "copie.dbf");
            WorkArea zone = new WorkArea("table.dbf", "params", OpenMode.ReadWrite, RDEType.SdeNtx);
            WorkArea copie = new WorkArea("copie.dbf", "copie", OpenMode.ReadOnly, RDEType.SdeNtx);
            Assert.NotEqual(zone, copie);
            Assert.Equal(zone, (WorkArea)"PARAMS");
            Assert.Equal(WorkArea.Zero, (WorkArea)"inconnue");
            Assert.Equal("params", (string)zone);
            Assert.Equal(copie, zone.Select());

            // A unique descending index on CODE keeps one entry per key, so the first record is
            // the ENV row with b and Skip reaches DOS.
            OrderNumber unique = OrderNumber.NewIndex("code.ntx", "CODE", IndexOption.Idx_Unique, Order.Descending, "");
            Assert.Equal(unique, OrderNumber.Current);
            Assert.Equal("b", sde50.GetTrimString("PARAM1"));
            sde50.Skip();
            Assert.Equal("DOS", sde50.GetTrimString("CODE"));

            OrderNumber etiquette = OrderNumber.NewTag("table.cdx", "PARAM1", "PARAM1+CODE", IndexOption.Idx_None, Order.Ascending, "");
            Assert.NotEqual(unique, etiquette);
            Assert.Equal(etiquette, OrderNumber.Current);
            Assert.Equal("a", sde50.GetTrimString("PARAM1"));

            // Selecting the read-only copy switches to an area with no order yet, which is why
            // OrderNumber.Current is Zero there until the tag file is opened.
            copie.Select();
            Assert.Equal(OrderNumber.Zero, OrderNumber.Current);
            OrderNumber ouvert = OrderNumber.OpenIndex("table.cdx");
            Assert.Equal(ouvert, OrderNumber.Current);
            // Seek on the opened PARAM1+CODE tag finds b, which is the ENV row.
            Assert.True(sde50.Seek("b"));
            Assert.Equal("ENV", sde50.GetTrimString("CODE"));
        }
    }
}
