// Stand-in for the Unity engine's Animator and its animation clips: a clip moves fields of the object's
// scripts from one value to another over its length and sends its event (SendMessage) at its end.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip
    {
        public readonly string name, endEvent;
        public readonly float length;
        public readonly (string field, float from, float to)[] curves;

        public AnimationClip(string name, float length, string endEvent, params (string field, float from, float to)[] curves)
        {
            this.name = name;
            this.length = length;
            this.endEvent = endEvent;
            this.curves = curves;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip current;
        float clipTime;
        bool ended;

        // The first clip added is the default state.
        public void AddClip(AnimationClip clip)
        {
            clips.Add(clip);
            if (clips.Count == 1) Rebind();
        }

        public void Play(string stateName)
        {
            // An unknown state name leaves no clip here, so nothing moves; Unity instead logs a
            // warning and keeps its current state.
            current = clips.Find(c => c.name == stateName);
            clipTime = 0;
            ended = false;
        }

        public string CurrentClip => current?.name;

        internal void Rebind() => Play(clips[0].name);

        internal void Advance(float deltaTime)
        {
            if (current == null || ended) return;
            clipTime = Math.Min(clipTime + deltaTime * speed, current.length);
            foreach (var (field, from, to) in current.curves)
            {
                foreach (var behaviour in gameObject.components)
                {
                    behaviour.GetType().GetField(field)?.SetValue(behaviour, Mathf.Lerp(from, to, clipTime / current.length));
                }
            }
            if (clipTime < current.length) return;
            ended = true;
            gameObject.SendMessage(current.endEvent);
        }
    }
}
