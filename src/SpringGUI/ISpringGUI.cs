using UnityEngine;
using UnityEngine.UI;

namespace SpringGUI
{
    public interface IInject
    {
        void Inject<T>(System.Collections.Generic.IList<T> data);
        /// <summary>
        /// Overload for several data sets at once, one list per array element.
        /// </summary>
        void Inject<T>(System.Collections.Generic.IList<T>[] datas);
    }

    public interface ISpringGUIBase
    {
        /// <summary>
        /// Unity2017之前SC包使用GetQuad方法返回UIVertex集合
        /// 在Unity2018之后，OnPopulateMesh(VertexHelper vh) vh.AddUIVertexTriangleStream(verts);
        ///  https://blogs.unity3d.com/cn/2018/01/04/new-ui-canvas-rendering-pipeline/
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <param name="color0"></param>
        /// 自动适配Unity2018 2019
        UIVertex[] GetQuad(Vector2 startPos, Vector2 endPos, Color color0, float LineWidth = 2);
        /// <summary>
        /// 自动适配Unity2020
         ///Vertex Helper holds a mesh in a format which is best suited for UI system and also allows modification. It can be converted to UnityEngine.Mesh.
        //使用者需要先将valueString（内容）放入到vertexhelper中,再返回给unity的默认接口.
        //当前方法完成从UIVertex转换到VertexHelper
        //一个VertexHelper对象可以填充网格绘制一个顶点，因此在使用VH时,往往把多个模型点共同集合再一起绘制
        /// </summary>
        /// <param name="vh"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <param name="color0"></param>
        /// <param name="LineWidth"></param>
        /// <returns></returns>
        VertexHelper GetQuad(VertexHelper vh, Vector2 startPos, Vector2 endPos, Color color0, float LineWidth = 2);

        // Using this method when want to draw dotted line
        VertexHelper GetQuadDottedline(VertexHelper vh, Vector2 startpos, Vector2 endPos, Color color0, float lineWidth = 2);

        UIVertex GetUIVertex(Vector2 point, Color color0);
        UIVertex GetUIVertex(Vector2 point, Color color0,Vector2 uv);
    }

    /// <summary>
    /// 倆个方法
    // <span style="color:#ff6666;">绘制一条网格线</summary> 
	// <span style="color:#ff6666;">绘制坐标系和数组线条文字</summary>
    /// </summary>
    public interface ILineChart
    {
        /// <summary>
        /// Each draw method takes and returns a VertexHelper, so the result can be passed to the
        /// next draw call.
        /// </summary>
        VertexHelper DrawLineChart(VertexHelper vh, Rect rect, LineChartData basis);
        VertexHelper DrawMesh(VertexHelper vh);
        /// <summary>
        /// Takes no rect, so its bounds come from the implementing object.
        /// </summary>
        VertexHelper DrawAxis(VertexHelper vh);

    }

    public interface IBarChartFactory
    {
        /// <summary>
        /// data defaults to null, so implementations must handle a call that omits the chart data.
        /// </summary>
        VertexHelper DrawBarChart(VertexHelper vh, Rect rect, sgSettingBase baseSetting, BarChartSetting barChartSetting, BarChartData data = null);
    }

    /// <summary>
    ///倆个核心方法
    /// <span style="color:#ff6666;">绘制坐标系</summary>
    /// <span style="color:#ff6666;">绘制坐标轴（带平面）</summary>
    /// </summary>

    public interface IDataGraphFactory
    {
        /// <summary>
        /// Unlike ILineChart.DrawAxis, the target rect is passed in on every call.
        /// </summary>
        VertexHelper DrawAxis(VertexHelper vh, Rect rect);
        VertexHelper DrawBaseMesh(VertexHelper vh, Rect rect);
        VertexHelper DrawMesh(VertexHelper vh, Rect rect);
    }

    /// <summary>
    /// DrawAxis and DrawBase come from IRadarBase and DrawLine from IRadarline, so an
    /// implementation provides all four methods.
    /// </summary>
    public interface IRadarFactory : IRadarBase, IRadarline
    {
        VertexHelper DrawRadar(
            VertexHelper vh,
            Rect rect,
            RadarBaseData radardata);
    }

    public interface IRadarline
    {
        VertexHelper DrawLine(VertexHelper vh);
    }

    public interface IRadarBase
    {
        /// <summary>
        /// Draw radar base chart
        /// </summary>
        VertexHelper DrawBase(VertexHelper vh);

        /// <summary>
        /// Draw line 
        /// </summary>
        VertexHelper DrawAxis(VertexHelper vh);
    }
}
