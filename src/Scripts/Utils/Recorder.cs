/*
 * Records and replays the local transforms of groups of GameObjects. Recorder.Record builds one
 * Recorder per root, which creates a RecordStateList for each GameObject visited from that root;
 * each list samples a frame per late-update callback of SupportBehavior.inst, keyed by unscaled
 * seconds since recording began. Play then drives the transform from a fixed-update callback by
 * interpolating between neighbouring frames, ending on the pose captured at Stop. Strings queued
 * with AddEvent are stored in the shared allEvents table and dispatched once per replay, and
 * completion callbacks bubble from lists to their Recorder and then to ReplayRecord.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public struct RecordFrame {
    public float sec;
    public Vector3 pos;
    public Quaternion rot;
    public Vector3 scale;
    public string evtData;

    public RecordFrame(float t, Vector3 p, Quaternion r, Vector3 s, string e = "") {
        sec = t;
        pos = p;
        rot = r;
        scale = s;
        evtData = e;
    }
}

public class RecordStateList {
    GameObject go;
    public bool isDispose;

    /// <summary>
    /// Keyed by seconds since startRecordTime; Record adds keys in increasing time order, which the
    /// key scan in RefreshFrame relies on.
    /// </summary>
    public Dictionary<float, RecordFrame> frames = new Dictionary<float, RecordFrame>();
    public List<float> frameKeys = new List<float>();
    private float startRecordTime;
    private float startPlayTime;
    private bool stoped;
    private System.Action endCb;

    /// <summary>
    /// Pose captured by Stop and Reset, applied once playback passes the last key.
    /// </summary>
    private RecordFrame lastFrame;

    private float playSpd = 1;
    /// <summary>
    /// Playback clock: starts at Time.time and advances by playSpd·Time.deltaTime per PlayPreframe
    /// call.
    /// </summary>
    float currentTime;

    public RecordStateList(GameObject g) {
        go = g;
    }

    public void Start() {
        lastFrame = new RecordFrame(Time.unscaledTime - startRecordTime, go.transform.localPosition, go.transform.localRotation, go.transform.localScale);
        // Reset before the first sample so that frame is stored under key 0.
        startRecordTime = Time.unscaledTime;
        Record();
        if (SupportBehavior.inst != null) {
            // From here one frame is sampled per late-update callback until Stop or Dispose
            // removes the subscription.
            SupportBehavior.inst.m_onLateUpdate.Add(Record);
        }
    }

    public void Record() {
        // A destroyed GameObject compares equal to null in Unity, so recording ends and the list
        // is flagged disposed, which makes later playback finish at once.
        if (go == null) {
            this.Stop();
            isDispose = true;
            return;
        }
        // Two samples within the same frame share a timestamp, so the second is skipped.
        if (!frames.ContainsKey(Time.unscaledTime - startRecordTime)) {
            frames.Add(Time.unscaledTime - startRecordTime, new RecordFrame(Time.unscaledTime - startRecordTime, go.transform.localPosition, go.transform.localRotation, go.transform.localScale));
            // The pending AddEvent string is claimed by the first list that samples after it and
            // keyed by that list's timestamp; any AddEvent call made before then is overwritten.
            if (!string.IsNullOrEmpty(Recorder.lastEventStr)) {
                Recorder.allEvents.Add(Time.unscaledTime - startRecordTime, Recorder.lastEventStr);
                Recorder.lastEventStr = "";
            }
        }
    }

    public void Stop() {
        if (go != null) {
            lastFrame = new RecordFrame(Time.unscaledTime - startRecordTime, go.transform.localPosition, go.transform.localRotation, go.transform.localScale);
        }
        stoped = true;
        if (SupportBehavior.inst != null) {
            SupportBehavior.inst.m_onLateUpdate.Remove(Record);
        }
    }

    public void Play(Action playEndCb, float spd = 1f) {
        // Playing while still recording stops first, so lastFrame holds a pose and the sampling
        // callback is removed.
        if (!stoped) {
            this.Stop();
        }
        endCb = playEndCb;
        playSpd = spd;
        startPlayTime = Time.time;
        frameKeys = new List<float>(frames.Keys);
        currentTime = startPlayTime;
        // Runs one step at once, so the first applied time is already playSpd·deltaTime rather
        // than 0.
        PlayPreframe();
        if (SupportBehavior.inst != null) {
            SupportBehavior.inst.m_onFixedUpdate.Add(PlayPreframe);
        }
    }

    public void SetSpeed(float spd) {
        // Clamped to 0..1, so SetSpeed can only slow or pause playback, while Play accepts any
        // speed.
        playSpd = Mathf.Clamp(spd, 0, 1f);
    }

    public void PlayPreframe() {
        try {
            if (!isDispose) {
                currentTime += playSpd * Time.deltaTime;
                float t = currentTime - startPlayTime;
                bool hasCb = false;
                // Ends playback: unsubscribes this step and fires the completion callback given to
                // Play.
                Action cb = () => {
                    if (!hasCb) {
                        hasCb = true;
                        if (SupportBehavior.inst != null) {
                            SupportBehavior.inst.m_onFixedUpdate.Remove(PlayPreframe);
                        }
                        endCb();
                    }
                };
                if (go != null) {
                    this.RefreshFrame(t, frames, () => {
                        cb();
                    });
                } else {
                    cb();
                }
            } else {
                // A disposed list finishes at once so its owner's completion count still advances.
                if (SupportBehavior.inst != null) {
                    SupportBehavior.inst.m_onFixedUpdate.Remove(PlayPreframe);
                }
                endCb();
            }
        } catch (System.Exception e) {
            // Errors stop this list's playback and are logged.
            if (SupportBehavior.inst != null) {
                SupportBehavior.inst.m_onFixedUpdate.Remove(PlayPreframe);
            }
            Debug.LogError("!Error!" + e);
        }
    }

    public void Reset() {
        // Recorder.Play calls this after a replay, so lastFrame becomes the pose the object was
        // left in.
        if (go != null) {
            lastFrame = new RecordFrame(Time.unscaledTime - startRecordTime, go.transform.localPosition, go.transform.localRotation, go.transform.localScale);
        }
    }

    public void Dispose() {
        if (SupportBehavior.inst != null) {
            SupportBehavior.inst.m_onFixedUpdate.Remove(PlayPreframe);
            SupportBehavior.inst.m_onLateUpdate.Remove(Record);
        }
        frames.Clear();
        lastFrame = new RecordFrame();
        isDispose = true;
    }

    private void RefreshFrame(float t, Dictionary<float, RecordFrame> dic, Action cb) {
        // Each step rescans keys from the start: with keys 0, 0.02 and 0.04, t=0.03 interpolates
        // halfway between the second and third frames.
        for (int i = 0; i < frameKeys.Count; i++) {
            if (i + 1 < frameKeys.Count) {
                if (t == frameKeys[i]) {
                    go.transform.localPosition = dic[frameKeys[i]].pos;
                    go.transform.localRotation = dic[frameKeys[i]].rot;
                    go.transform.localScale = dic[frameKeys[i]].scale;
                    return;
                }
                if (frameKeys[i] < t && frameKeys[i + 1] > t) {
                    float lf = frameKeys[i];
                    float rt = frameKeys[i + 1];
                    RecordFrame leftFrmae = dic[lf];
                    RecordFrame rightFrame = dic[rt];
                    float mid = (t - lf) / (rt - lf);
                    go.transform.localPosition = leftFrmae.pos + (rightFrame.pos - leftFrmae.pos) * mid;
                    go.transform.localRotation = Quaternion.Lerp(leftFrmae.rot, rightFrame.rot, mid);
                    go.transform.localScale = leftFrmae.scale + (rightFrame.scale - leftFrmae.scale) * mid;
                    string evtStr;
                    // Only the interval's left key can fire an event, and only once per replay
                    // because playedEvents is shared by all lists and cleared by ReplayRecord.
                    if (Recorder.allEvents.TryGetValue(lf, out evtStr)) {
                        if (!string.IsNullOrEmpty(evtStr) && !Recorder.playedEvents.Contains(lf)) {
                            EvtDispatcher.Trigger(Events.RecordEvent, evtStr);
                            Recorder.playedEvents.Add(lf);
                        }
                    }
                    return;
                }
                // Times at or before the first key hold the first frame; this returns on the first
                // pass.
                if (t <= frameKeys[0]) {
                    go.transform.localPosition = dic[frameKeys[0]].pos;
                    go.transform.localRotation = dic[frameKeys[0]].rot;
                    go.transform.localScale = dic[frameKeys[0]].scale;
                    return;
                }
            } else {
                // Reached when t fits no earlier interval, so t is at or past the last key or only
                // one key exists: the end pose is applied and playback ends.
                go.transform.localPosition = lastFrame.pos;
                go.transform.localRotation = lastFrame.rot;
                go.transform.localScale = lastFrame.scale;
                cb();
                return;
            }
        }
        // Reached only with no keys at all; the end pose is applied but completion is never
        // signalled.
        go.transform.localPosition = lastFrame.pos;
        go.transform.localRotation = lastFrame.rot;
        go.transform.localScale = lastFrame.scale;
    }
}

public class Recorder {
    GameObject root;
    /// <summary>
    /// One RecordStateList per GameObject that IterateGameObject visits from root.
    /// </summary>
    public Dictionary<GameObject, RecordStateList> records = new Dictionary<GameObject, RecordStateList>();
    public static bool isRecording = false;
    public static float startTime = 0f;

    public static List<Recorder> allRecords = new List<Recorder>();
    /// <summary>
    /// Event strings shared by every recorder, keyed by the recording time they were sampled at.
    /// </summary>
    public static Dictionary<float, string> allEvents = new Dictionary<float, string>();
    /// <summary>
    /// Event keys already dispatched in the current replay.
    /// </summary>
    public static List<float> playedEvents = new List<float>();


    public static string lastEventStr = "";


    public Recorder(GameObject go) {
        root = go;
        this.Clear();
    }

    public void Clear() {
        records.Clear();
        root.IterateGameObject((g) => {
            records.Add(g, new RecordStateList(g));
        });
    }

    public void StartRecord() {
        this.Clear();
        foreach (var item in records) {
            item.Value.Start();
        }
    }

    public void SetSpeed(float spd) {
        foreach (var item in records) {
            item.Value.SetSpeed(spd);
        }
    }

    public void Stop() {
        foreach (var item in records) {
            item.Value.Stop();
        }
    }

    public void Dispose() {
        foreach (var item in records) {
            item.Value.Dispose();
        }
        records.Clear();
        root = null;
    }

    public void Play(float spd, Action cb) {
        int cbNum = 0;
        List<GameObject> keyList = new List<GameObject>(records.Keys);
        // Entries whose GameObject was destroyed are removed before playback.
        for (int i = 0; i < keyList.Count; i++) {
            if (keyList[i] == null) {
                records.Remove(keyList[i]);
            }
        }
        // Every Behaviour on root stays disabled until all lists finish playing.
        var comps = root.GetComponents<Behaviour>();
        for (int i = 0; i < comps.Length; i++) {
            comps[i].enabled = false;
        }
        foreach (var item in records) {
            item.Value.Play(() => {
                // Counts finished lists; when the count reaches records.Count, components are
                // re-enabled, each lastFrame is refreshed and cb fires. With no records, cb is
                // never called.
                cbNum++;
                if (cbNum >= records.Count) {
                    for (int i = 0; i < comps.Length; i++) {
                        comps[i].enabled = true;
                    }
                    foreach (var i in records) {
                        i.Value.Reset();
                    }
                    cb();
                }
            }, spd);
        }
    }

    public static void Record(List<GameObject> objs) {
        ClearAllRecords();
        isRecording = true;
        startTime = Time.time;
        for (int i = 0; i < objs.Count; i++) {
            var rcd = new Recorder(objs[i]);
            allRecords.Add(rcd);
            rcd.StartRecord();
        }
    }

    public static void StopRecord() {
        isRecording = false;
        startTime = 0f;
        for (int i = 0; i < allRecords.Count; i++) {
            allRecords[i].Stop();
        }
    }

    public static void AddEvent(string evt) {
        lastEventStr = evt;
    }



    public static void SetSpd(float spd) {
        for (int i = 0; i < allRecords.Count; i++) {
            allRecords[i].SetSpeed(spd);
        }
    }

    public static void ReplayRecord(float spd, Action cb) {
        isRecording = false;
        startTime = 0;
        lastEventStr = "";
        // Cleared so recorded events dispatch again on every replay.
        playedEvents.Clear();
        int id = 0;
        for (int i = 0; i < allRecords.Count; i++) {
            allRecords[i].Play(spd, () => {
                id++;
                // cb fires once every Recorder has reported; with no recorders it never fires.
                if (id == allRecords.Count) {
                    cb();
                }
            });
        }
    }

    static void StaticDispose() {
        allEvents.Clear();
        allRecords.Clear();
        playedEvents.Clear();
        lastEventStr = "";
    }

    /// <summary>
    /// Record calls this first, so each new recording starts with no recorders, events or played
    /// keys.
    /// </summary>
    public static void ClearAllRecords() {
        isRecording = false;
        for (int i = 0; i < allRecords.Count; i++) {
            allRecords[i].Dispose();
        }
        StaticDispose();
    }


}
