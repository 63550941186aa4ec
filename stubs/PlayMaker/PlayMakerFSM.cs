// Stand-in for PlayMaker's PlayMakerFSM and its Fsm: named states, each with the windows
// (GameObjects) it shows, transitions by event from a state, and global transitions. The host's
// scene declares them, as the FSM asset would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        internal Dictionary<string, GameObject[]> mStates = new Dictionary<string, GameObject[]>();
        internal Dictionary<(string, string), string> mTransitions = new Dictionary<(string, string), string>();
        internal Dictionary<string, string> mGlobal = new Dictionary<string, string>();
        public string StartState;
        public string ActiveStateName { get; private set; }

        public void AddState(string _name, params GameObject[] _windows) { mStates[_name] = _windows; }
        public void AddTransition(string _from, string _event, string _to) { mTransitions[(_from, _event)] = _to; }
        public void AddGlobalTransition(string _event, string _to) { mGlobal[_event] = _to; }

        /// <summary>Leaves the active state, hiding its windows, and enters the new one, showing its windows.</summary>
        public void SetState(string _name)
        {
            if (!mStates.ContainsKey(_name)) { Debug.LogError("Fsm: no state " + _name); return; }
            if (ActiveStateName != null)
                foreach (GameObject w in mStates[ActiveStateName].Where(w => w != null && !mStates[_name].Contains(w))) w.SetActive(false);
            ActiveStateName = _name;
            foreach (GameObject w in mStates[_name].Where(w => w != null)) w.SetActive(true);
        }

        /// <summary>Follows the active state's transition for the event, else a global transition.</summary>
        public void Event(string _event)
        {
            if (ActiveStateName != null && mTransitions.TryGetValue((ActiveStateName, _event), out string to)) SetState(to);
            else if (mGlobal.TryGetValue(_event, out string global)) SetState(global);
        }
    }
}

public class PlayMakerFSM : MonoBehaviour
{
    HutongGames.PlayMaker.Fsm mFsm = new HutongGames.PlayMaker.Fsm();
    public HutongGames.PlayMaker.Fsm Fsm { get { return mFsm; } }

    void Start()
    {
        if (mFsm.StartState != null && mFsm.ActiveStateName == null) mFsm.SetState(mFsm.StartState);
    }

    public void SendEvent(string _eventName) { mFsm.Event(_eventName); }

    internal override string Info() { return "state " + mFsm.ActiveStateName; }
}
