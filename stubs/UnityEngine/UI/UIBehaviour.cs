// Stand-in for Unity UI's UIBehaviour: the base of UI components; active means enabled on an active object.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
