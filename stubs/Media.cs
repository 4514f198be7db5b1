// Stand-in for Unity's audio, Animator and navigation types (namespace UnityEngine), not Unity's
// code. No sound plays. The controller assets are not here: the host sets the Animator's current
// state with Play, as the controller would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here isPlaying stays true until Stop or Pause, even for a clip that does not loop,
        /// unlike Unity, where it becomes false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        readonly string name, tag;

        internal AnimatorStateInfo(string name, string tag)
        {
            this.name = name;
            this.tag = tag;
        }

        public bool IsName(string name) => name == this.name || "Base Layer." + name == this.name;
        public bool IsTag(string tag) => tag == this.tag;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "", stateTag;
        public float lookAtWeight;
        public Vector3 lookAtPosition;
        public float[] ikPositionWeight = new float[4], ikRotationWeight = new float[4];
        public Vector3[] ikPosition = new Vector3[4];
        public Quaternion[] ikRotation = new Quaternion[4];

        /// <summary>Enters a state (its full path, or a name in the Base Layer), with its tag if it has one.</summary>
        public void Play(string stateName, string tag = null)
        {
            state = stateName.Contains('.') ? stateName : "Base Layer." + stateName;
            stateTag = tag;
        }

        /// <summary>
        /// The layer index is ignored, so every layer reports the one state set by Play; Unity
        /// tracks each layer separately.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, stateTag);

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) ? (T)v : default;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 position) => lookAtPosition = position;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikPositionWeight[(int)goal] = value;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => ikRotationWeight[(int)goal] = value;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => ikPosition[(int)goal] = position;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => ikRotation[(int)goal] = rotation;

        internal override void Cloned()
        {
            parameters = new Dictionary<string, object>(parameters);
            ikPositionWeight = (float[])ikPositionWeight.Clone();
            ikRotationWeight = (float[])ikRotationWeight.Clone();
            ikPosition = (Vector3[])ikPosition.Clone();
            ikRotation = (Quaternion[])ikRotation.Clone();
        }
    }

    public class NavMeshAgent : Behaviour { }
}
