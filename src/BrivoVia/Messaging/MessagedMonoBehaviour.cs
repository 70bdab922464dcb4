/*
 * Subscribes the component to Broadcast for one of two lifetimes, chosen by ReceiveWhenDisabled.
 */
using UnityEngine;

namespace BrivoVia.Messaging
{
    public class MessagedMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// False means it is subscribed only while enabled. Override it to true to subscribe once
        /// in Awake and stay subscribed until destruction, even while disabled.
        /// </summary>
        protected virtual bool ReceiveWhenDisabled => false;

        public void Awake()
        {
            if (ReceiveWhenDisabled)
            {
                Broadcast.Subscribe(this);
            }
        }

        public void OnEnable()
        {
            if (!ReceiveWhenDisabled)
            {
                Broadcast.Subscribe(this);
            }
        }

        public void OnDisable()
        {
            if (!ReceiveWhenDisabled)
            {
                Broadcast.UnSubscribe(this);
            }
        }

        public void OnDestroy()
        {
            if (ReceiveWhenDisabled)
            {
                Broadcast.UnSubscribe(this);
            }
        }
    }
}
