using UnityEngine;

/// <summary>
/// Orbits the camera around m_Target at distance, turned mY degrees about x and mX about y, facing
/// the target. While m_IsCanMove, mouse motion turns mX and mY.
/// </summary>
public class CameraRotate : MonoBehaviour
{
    public GameObject m_Target;
    public float distance = 2.0f;
    public float mX;
    public float mY;
    public bool m_IsCanMove;
    private float m_Speed = 5.0f;

    void LateUpdate()
    {
        if (m_Target == null)
        {
            return;
        }
        if (m_IsCanMove)
        {
            mX += Input.GetAxis("Mouse X") * m_Speed;
            mY -= Input.GetAxis("Mouse Y") * m_Speed;
        }
        Quaternion rotation = Quaternion.Euler(mY, mX, 0);
        transform.rotation = rotation;
        transform.position = rotation * new Vector3(0, 0, -distance) + m_Target.transform.position;
    }
}
