using UnityEngine;

/// <summary>
/// A render rig: a camera that draws into its own RenderTexture, and a Pos object that holds the
/// models it looks at.
/// </summary>
public class CameraRenderTex : MonoBehaviour
{
    private Camera m_Camera;

    void Awake()
    {
        m_Camera = Gutil.FindChirdInParent("Camera", transform).GetComponent<Camera>();
        m_Camera.targetTexture = new RenderTexture(512, 512, 24);
    }

    public GameObject GetCamera()
    {
        return m_Camera.gameObject;
    }

    public GameObject GetPos()
    {
        return Gutil.FindChirdInParent("Pos", transform).gameObject;
    }

    public RenderTexture GetRenderTex()
    {
        return m_Camera.targetTexture;
    }
}
