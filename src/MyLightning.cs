/*
 * Draws a short-lived lightning bolt with a LineRenderer and then removes itself. Start moves and
 * tilts the object, then lays out numOfSegments points from depth 0 to maxZ with random sideways
 * jitter. Update fades the line's alpha each frame and destroys the object once the alpha reaches
 * zero.
 */
using UnityEngine;

public class MyLightning : MonoBehaviour {
    private Transform tr;
    //ポジション
    private LineRenderer lineRenderer;
    private Vector2 midPoint;

    // 稲妻出現位置
    private float maxZ = 8.0f;
    // 稲妻生成ポジション数
    private int numOfSegments = 12;
    // 稲妻の色
    private Color colour = Color.white;
    // 稲妻生成ポジション
    private float PosRange = 0.5f;
    // プレイヤーのダメージ判定の範囲
    private float radius = 10f;

    //初期化的な
    void Start()
    {
        tr = GetComponent<Transform>();

        //位置を変える
        tr.Translate(0.0f, 14.0f, 0.0f);
        tr.Rotate(90.0f, 0.0f, 0.0f);

        //ラインのポジション
        lineRenderer = GetComponent<LineRenderer>();
        // The LineRenderer must hold numOfSegments points. The loop fills indices 1 to
        // numOfSegments - 2, and the two ends are set after it.
        lineRenderer.SetVertexCount(numOfSegments);

        midPoint = new Vector2(
            Random.Range(radius, -radius),
            Random.Range(radius, -radius)
        );
        for (var i = 1; i < numOfSegments - 1; i++)
        {
            // 稲妻の波のポジション出現位置
            float currZOffset = i * maxZ / (numOfSegments - 1);

            float xOffset = -midPoint.x * currZOffset * currZOffset / 16
                + (currZOffset * midPoint.x) / 2;
            float yOffset = -midPoint.x * currZOffset * currZOffset / 16
                + (currZOffset * midPoint.x) / 2;

            // 稲妻の波の発生位置を決める
            lineRenderer.SetPosition(i, new Vector3(
                Random.Range(PosRange, -PosRange),
                Random.Range(PosRange, -PosRange),
                currZOffset));
        }

        // The bolt runs from the spawn point to maxZ, the depth the jitter points lead to.
        lineRenderer.SetPosition(0, new Vector3(0.0f, 0.0f, 0.0f));
        lineRenderer.SetPosition(numOfSegments - 1, new Vector3(0.0f, 0.0f, maxZ));
    }

    void Update()
    {
        //ここでアルファ値を変える!
        colour.a -= 10.0f * Time.deltaTime;
        // Alpha falls by 10 per second, so from the initial 1.0 the bolt is gone after about 0.1
        // seconds.
        lineRenderer.SetColors(colour, colour);

        if (colour.a <= 0f)
        {
            // 神の怒り破壊
            Destroy(this.gameObject);
        }
    }
}
