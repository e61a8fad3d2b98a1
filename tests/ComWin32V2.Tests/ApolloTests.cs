using System;
using System.IO;
using Apollo;
using Xunit;

namespace ComWin32V2.Tests
{
    /// <summary>
    /// Les règles du moteur dBASE sur lesquelles CtrlComWin32 s'appuie, et les handles WorkArea et OrderNumber.
    /// </summary>
    public class ApolloTests : IDisposable
    {
        public ApolloTests()
        {
            string dossier = Path.Combine(Path.GetTempPath(), "apollo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            Directory.SetCurrentDirectory(dossier);
            Station.EcrireTable("table.dbf", new[] { "ENV", "b" }, new[] { "DOS", "x" }, new[] { "ENV", "a" }, new[] { "CON", "c" });
            sde50.SetDeleted(true);
            sde50.Select(1);
            sde50.Use("table.dbf", "par_com");
            sde50.Index("par_com", "CODE");
        }

        public void Dispose()
        {
            sde50.CloseAll();
            Directory.SetCurrentDirectory(Station.Programme);
        }

        [Fact]
        public void SeekTrouveLePremierDuCodeEtSkipSuitLaCle()
        {
            Assert.True(sde50.Seek("EN"));
            Assert.Equal("b", sde50.GetTrimString("PARAM1"));
            sde50.Skip();
            Assert.Equal("a", sde50.GetTrimString("PARAM1"));
            sde50.Skip();
            Assert.True(sde50.Eof());
            Assert.Equal("   ", sde50.GetString("CODE"));
            Assert.False(sde50.Seek("ZZZ"));
            Assert.True(sde50.Eof());
            sde50.GoTop();
            Assert.Equal("CON", sde50.GetTrimString("CODE"));
        }

        [Fact]
        public void UnEnregistrementModifieQuitteAussitotLaSuiteDeSonCode()
        {
            int tours = 0;
            sde50.Seek("ENV");
            while (sde50.GetTrimString("CODE") == "ENV" && tours < 5)
            {
                sde50.Replace("CODE", "VNE");
                sde50.Seek("ENV");
                tours++;
            }
            Assert.Equal(2, tours);
            Assert.True(sde50.Seek("VNE"));
        }

        [Fact]
        public void LesEnregistrementsSupprimesSontPasses()
        {
            sde50.Seek("ENV");
            sde50.Delete();
            Assert.True(sde50.Seek("ENV"));
            Assert.Equal("a", sde50.GetTrimString("PARAM1"));
            sde50.Skip();
            Assert.True(sde50.Eof());
        }

        [Fact]
        public void UnAjoutValideEstEcritEtReluApresFermeture()
        {
            sde50.AppendBlank();
            sde50.Replace("CODE", "REC");
            sde50.Replace("PARAM1", "Liste des tarifs à jour");
            sde50.Commit();
            sde50.Close();

            sde50.Use("table.dbf", "par_com", new[] { "par_com" });
            Assert.True(sde50.Seek("REC"));
            Assert.Equal("Liste des tarifs à jour", sde50.GetTrimString("PARAM1"));
            Assert.Equal(60, sde50.GetString("PARAM1").Length);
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

            OrderNumber unique = OrderNumber.NewIndex("code.ntx", "CODE", IndexOption.Idx_Unique, Order.Descending, "");
            Assert.Equal(unique, OrderNumber.Current);
            Assert.Equal("b", sde50.GetTrimString("PARAM1"));
            sde50.Skip();
            Assert.Equal("DOS", sde50.GetTrimString("CODE"));

            OrderNumber etiquette = OrderNumber.NewTag("table.cdx", "PARAM1", "PARAM1+CODE", IndexOption.Idx_None, Order.Ascending, "");
            Assert.NotEqual(unique, etiquette);
            Assert.Equal(etiquette, OrderNumber.Current);
            Assert.Equal("a", sde50.GetTrimString("PARAM1"));

            copie.Select();
            Assert.Equal(OrderNumber.Zero, OrderNumber.Current);
            OrderNumber ouvert = OrderNumber.OpenIndex("table.cdx");
            Assert.Equal(ouvert, OrderNumber.Current);
            Assert.True(sde50.Seek("b"));
            Assert.Equal("ENV", sde50.GetTrimString("CODE"));
        }
    }
}
