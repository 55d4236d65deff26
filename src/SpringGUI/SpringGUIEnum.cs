/*
 * Enumerations for the chart and calendar widgets: bar direction, color style, calendar unit,
 * display style and radar layout.
 */
namespace SpringGUI
{
    public enum BarChartType
    {
        Horizontal = 0,//横向
        Vertical = 1,//纵向

    }

    public enum ColorStyle
    {
        SingleNormal = 0,
        SingleColorful = 1,
        MultiNormal = 2,
        MultiColorufl = 3
    }

    public enum E_CalendarType
    {
        Day,
        Month,
        Year
    }

    public enum E_DisplayType
    {
        Standard,
        Chinese
    }
    //六边形x这几点都是确定坐标点 顺序按照顺时针
    public enum RadarType
    {
        /// <summary>
        /// Values run from zero to five, so casting to int gives the type number.
        /// </summary>
        Base = 0,
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
        Type4 = 4,
        Type5 = 5
    }
}
