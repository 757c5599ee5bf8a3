/*
 * Builds a DevExpress CompositeLink with one Link whose detail area is drawn by PLink from the
 * options and metadata stored in doit. Those fields are read only when the link's detail area is
 * created, so doit must run before the document is generated.
 */
using System.Drawing;
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.Utils;
using DaltaVio.Model;
using tornevo.Core;

namespace DaltaVio
{
    public class ReportTest
    {
        readonly Font rf = Program.DefaultFont;
        readonly Font bf = new Font(Program.DefaultFont, FontStyle.Bold);

        MetaData bhx;
        public MetaData Metadata { get => bhx; set => bhx = value; }

        public List<Brick> bricks = new List<Brick>();
        Model.Options testingoptions = null;

        public CompositeLink doit(Model.Options testingoptions, MetaData metadata)
        {
            this.testingoptions = testingoptions;
            Metadata = metadata;

            CompositeLink link1 = new CompositeLink(new PrintingSystem());

            Link linkMainReport = new Link();
            // The handler runs later, during document creation, not during this call.
            linkMainReport.CreateDetailArea += new CreateAreaEventHandler(linkMainReport_CreateDetailArea);
            link1.Links.Add(linkMainReport);

            return link1;
        }

        private void linkMainReport_CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            // PLink receives this area's graphics and is disposed at once; nothing here calls it
            // after construction.
            using (var pLink = new PLink(Metadata, ActivityEnum.Sales, -10, e.Graph, null, testingoptions, new int[0]))
            {
            }
        }
    }
}
