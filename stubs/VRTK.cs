// Stand-in for the VRTK interaction toolkit: the facades that the scripts reach, as plain behaviours.
using UnityEngine;
using UnityEngine.Events;

namespace VRTK.Prefabs.Interactions.Interactors
{
    public class InteractorFacade : MonoBehaviour { }
}

namespace VRTK.Prefabs.Interactions.Interactables
{
    using VRTK.Prefabs.Interactions.Interactors;

    public class InteractableFacade : MonoBehaviour
    {
        public UnityEvent<InteractorFacade> Grabbed;
        public UnityEvent<InteractorFacade> Ungrabbed;
    }
}

namespace VRTK.Prefabs.Interactions.Controllables
{
    public class DirectionalDriveFacade : MonoBehaviour { }

    public class DirectionalDrive : MonoBehaviour { }
}
