/*
 * Holds named UnityEvents set in the Inspector. FireEvent invokes every entry whose eventName
 * equals the given name, so duplicate names all fire and an unmatched name does nothing.
 */
using UnityEngine;
using UnityEngine.Events;


    public class CustomEventHolder : MonoBehaviour
    {
        public EventStruct[] events;


        public void FireEvent(string name) {
              foreach (EventStruct e in events) {
                if (e.eventName == name) {
                    e.trigerEvent.Invoke();
                }
              }
        }

        void Start()
        {

        }

        void Update()
        {

        }

        [System.Serializable]
        public struct EventStruct
        {
            public string eventName;
            public UnityEvent trigerEvent;
        }
    }
