// Stand-in for UnityEngine.UI layout parts (ScrollRect, GridLayoutGroup, ContentSizeFitter, CanvasScaler): plain state, no layout pass.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;

        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }

        /// <summary>Ends inertia scrolling; none is simulated here, so there is nothing to stop.</summary>
        public void StopMovement() { }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        [SerializeField] private Vector2 m_Spacing = Vector2.zero;

        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class ContentSizeFitter : MonoBehaviour
    {
    }

    public class CanvasScaler : MonoBehaviour
    {
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField] private float m_MatchWidthOrHeight;

        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }

        public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
    }
}
