/*
 * Builds a chart image from the first ten orders and shows it on the page. Each request runs a
 * fixed query through GetList and passes the open reader to data_Chart. data_Chart copies the rows
 * into per-column lists, builds an OWC chart and exports it as a GIF. The ImageMap then points at
 * that file. On the first load the chart uses type 0. Button1_Click renders again with the type
 * picked in DropDownList1, writing to the same file after Page_Load has already run for that
 * postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using Microsoft.Office.Interop.Owc11;

namespace  CSharp_OWC
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // The names are added in the same order as the ChartTypes array in data_Chart, so
                // a SelectedIndex from this list picks the matching enum value. View state keeps
                // the items across postbacks.
                DropDownList1.Items.Add("chChartTypeColumnClustered");
                DropDownList1.Items.Add("chChartTypeColumn3D");
                DropDownList1.Items.Add("chChartTypeBarClustered");
                DropDownList1.Items.Add("chChartTypeBar3D");
                DropDownList1.Items.Add("chChartTypeArea");
                DropDownList1.Items.Add("chChartTypeArea3D");
                DropDownList1.Items.Add("chChartTypeDoughnut");
                DropDownList1.Items.Add("chChartTypeLineStacked");
                DropDownList1.Items.Add("chChartTypeLine3D");
                DropDownList1.Items.Add("chChartTypeLineMarkers");
                DropDownList1.Items.Add("chChartTypePie");
                DropDownList1.Items.Add("chChartTypePie3D");
                DropDownList1.Items.Add("chChartTypeRadarSmoothLine");
                DropDownList1.Items.Add("chChartTypeSmoothLine");
            }

            int intChartTypes = DropDownList1.SelectedIndex;

            OleDbDataReader sdr = GetList("select TOP 10 OrderDate,ShipVia from orders order by orderid");
            data_Chart(sdr, 0, Server.MapPath("test.gif"), 800, 600);
            
            ImageMap1.ImageUrl = "~/test.gif";

        }

        /// <summary>
        /// sdr：数据源
        /// intChartTypes:显示类型
        /// filePath:生成图表位置
        /// chartWidth：生成图的宽度
        /// chartHeight：生成图的高度
        /// </summary>
        public string data_Chart(OleDbDataReader sdr, int intChartTypes, string filePath, int chartWidth, int chartHeight)
        {

            // Makes one list per result column, so alData[c][r] holds row r of column c.
            System.Collections.ArrayList[] alData = new System.Collections.ArrayList[sdr.FieldCount];
            for (int i = 0; i < sdr.FieldCount; i++)
            {
                alData[i] = new System.Collections.ArrayList();
            }
            while (sdr.Read())
            {
                for (int i = 0; i < sdr.FieldCount; i++)
                {
                    // Every value, dates included, becomes a string. For example, the OrderDate
                    // column yields ten date strings.
                    alData[i].Add(sdr.GetValue(i).ToString());
                }
            }
            // The reader came from GetList with CloseConnection, so closing it here also closes
            // the database connection.
            sdr.Close();

            ChartSpace cs = new ChartSpaceClass();
            ChChart ch = cs.Charts.Add(0);

            ch.HasLegend = true;
            ch.HasTitle = true;
            ch.Title.Caption = "分析图";

            ChartChartTypeEnum[] ChartTypes = { 
                                  ChartChartTypeEnum.chChartTypeColumnClustered, 
                                  ChartChartTypeEnum.chChartTypeColumn3D, 
                                  ChartChartTypeEnum.chChartTypeBarClustered, 
                                  ChartChartTypeEnum.chChartTypeBar3D, 
                                  ChartChartTypeEnum.chChartTypeArea, 

                                  ChartChartTypeEnum.chChartTypeArea3D, 
                                  ChartChartTypeEnum.chChartTypeDoughnut, 
                                  ChartChartTypeEnum.chChartTypeLineStacked, 
                                  ChartChartTypeEnum.chChartTypeLine3D, 
                                  ChartChartTypeEnum.chChartTypeLineMarkers, 


                                  ChartChartTypeEnum.chChartTypePie, 
                                  ChartChartTypeEnum.chChartTypePie3D, 
                                  ChartChartTypeEnum.chChartTypeRadarSmoothLine, 
                                  ChartChartTypeEnum.chChartTypeSmoothLine, 
            
                                              };
            // intChartTypes must be between 0 and 13. Any other value throws
            // IndexOutOfRangeException before anything is exported.
            ch.Type = ChartTypes[intChartTypes];

            // Column 0 gives the categories and each later column becomes one series, so there are
            // FieldCount - 1 series. With the two-column query there is one series: ten OrderDate
            // categories and ShipVia values.
            for (int i = 0; i < alData.Length - 1; i++)
            {
                ch.SeriesCollection.Add(i);
                ch.SeriesCollection[i].DataLabelsCollection.Add();

                // Series names are one-based, so the first series is named "1".
                string strTitle = "" + (i + 1);

                ch.SeriesCollection[i].SetData(ChartDimensionsEnum.chDimSeriesNames, -1, strTitle);
                ch.SeriesCollection[i].SetData(ChartDimensionsEnum.chDimCategories, -1, alData[0].ToArray());

                ch.SeriesCollection[i].SetData(ChartDimensionsEnum.chDimValues, -1, alData[i + 1].ToArray());
                ch.SeriesCollection[i].Caption = "Example";

            }

            // Writes the GIF at the given pixel size, replacing any earlier file at that path. The
            // method returns the same path.
            cs.ExportPicture(filePath, "GIF", chartWidth, chartHeight);
            return filePath;


        }

        /// <summary>
        /// 得到数据列表，OleDbDataReader
        /// </summary>
        public OleDbDataReader GetList(string Sql)
        {
            OleDbConnection con = new OleDbConnection("Provider=SQLOLEDB;server=.;uid=sa;pwd=<password>; database=Northwind;");
            OleDbCommand cmd = new OleDbCommand(Sql, con);
            con.Open();
            // The caller owns the reader and must close it. Closing it also closes the connection
            // opened here.
            OleDbDataReader sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            return sdr;

        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            int intChartTypes = DropDownList1.SelectedIndex;

            OleDbDataReader sdr = GetList("select TOP 10 OrderDate,ShipVia from orders order by orderid");
            data_Chart(sdr, intChartTypes, Server.MapPath("test.gif"), 800, 600);

            // Points the image at the file that data_Chart just rewrote.
            ImageMap1.ImageUrl = "~/test.gif";
        }



    }
}
