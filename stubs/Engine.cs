// The host's part of the Unity engine stand-in: the world of GameObjects and the frame loop that
// calls the scripts' messages, coroutines, invokes and 2D trigger messages as the engine would,
// plus what a run can read of what the engine would show (GUI labels, gizmo lines, camera impulses).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Engine
{
    public const float FrameTime = 0.02f;

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int dueFrame;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly List<Routine> routines = new List<Routine>();
    static readonly List<(MonoBehaviour owner, string method, int dueFrame)> invokes = new List<(MonoBehaviour, string, int)>();
    static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
    static int frame;

    /// <summary>The live GameObjects, in the order they were made.</summary>
    public static IReadOnlyList<GameObject> Objects => objects;

    /// <summary>The GUI labels drawn in the last frame.</summary>
    public static readonly List<(Rect position, string text, int fontSize, Color color)> Labels = new List<(Rect, string, int, Color)>();
    /// <summary>The lines drawn by the last DrawGizmos.</summary>
    public static readonly List<(Vector3 from, Vector3 to, Color color)> GizmoLines = new List<(Vector3, Vector3, Color)>();
    /// <summary>Camera impulses generated since Reset.</summary>
    public static int Impulses;

    /// <summary>Runs frames of FrameTime seconds each.</summary>
    public static void Step(int frames = 1)
    {
        for (int n = 0; n < frames; n++)
        {
            frame++;
            foreach (var script in Scripts())
                if (!script.started && IsRunning(script))
                {
                    script.started = true;
                    if (script.Send("Start") is IEnumerator routine) script.StartCoroutine(routine);
                }
            Broadcast("FixedUpdate");
            SendTriggers();
            Broadcast("Update");
            foreach (var due in invokes.Where(i => i.dueFrame <= frame).ToList())
                if (invokes.Remove(due)) due.owner.Send(due.method);
            foreach (var routine in routines.Where(r => r.dueFrame <= frame).ToList())
                if (routines.Contains(routine)) Resume(routine);
            Labels.Clear();
            Broadcast("OnGUI");
        }
    }

    /// <summary>Calls OnDrawGizmos as the editor's scene view would.</summary>
    public static void DrawGizmos()
    {
        GizmoLines.Clear();
        foreach (var script in Scripts()) script.Send("OnDrawGizmos");
    }

    /// <summary>Destroys all but the DontDestroyOnLoad objects.</summary>
    public static void LoadScene()
    {
        foreach (var gameObject in objects.ToList())
            if (!gameObject.dontDestroyOnLoad) Destroy(gameObject);
    }

    /// <summary>Destroys everything and sets the time back.</summary>
    public static void Reset()
    {
        foreach (var gameObject in objects.ToList()) Destroy(gameObject);
        contacts.Clear();
        Labels.Clear();
        GizmoLines.Clear();
        Impulses = 0;
        frame = 0;
    }

    internal static void Destroy(GameObject gameObject)
    {
        if (gameObject.destroyed) return;
        gameObject.destroyed = true;
        objects.Remove(gameObject);
        foreach (var component in gameObject.components)
        {
            component.destroyed = true;
            routines.RemoveAll(r => ReferenceEquals(r.owner, component));
            invokes.RemoveAll(i => ReferenceEquals(i.owner, component));
        }
        foreach (var script in gameObject.components.OfType<MonoBehaviour>())
            if (script.awoken) script.Send("OnDestroy");
        foreach (var child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
    }

    /// <summary>The components of that type on active objects.</summary>
    internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>());

    internal static IEnumerable<Collider2D> Colliders() => Active<Collider2D>().Where(c => c.enabled);

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
    {
        var routine = new Routine { owner = owner, body = body };
        routines.Add(routine);
        Resume(routine);
        return new Coroutine();
    }

    internal static void StopCoroutines(MonoBehaviour owner, Func<IEnumerator, bool> which) =>
        routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && which(r.body));

    internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, frame + Frames(time)));

    /// <summary>Runs a coroutine to its next yield: null or a number waits a frame, WaitForSeconds that long.</summary>
    static void Resume(Routine routine)
    {
        if (!routine.body.MoveNext())
        {
            routines.Remove(routine);
            return;
        }
        routine.dueFrame = frame + Frames(routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
    }

    static int Frames(float seconds) => Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001));

    static List<MonoBehaviour> Scripts() => Active<MonoBehaviour>().ToList();

    static bool IsRunning(MonoBehaviour script) =>
        !script.destroyed && script.enabled && script.awoken && script.gameObject.activeSelf;

    static void Broadcast(string message)
    {
        foreach (var script in Scripts())
            if (script.started && IsRunning(script)) script.Send(message);
    }

    /// <summary>
    /// Every pair of overlapping boxes on different objects, at least one a trigger: Enter on the
    /// first frame, Stay on later ones, Exit when they part or one is switched off or destroyed.
    /// </summary>
    static void SendTriggers()
    {
        var boxes = Colliders().ToList();
        var touching = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
                if (boxes[i].gameObject != boxes[j].gameObject && (boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                    touching.Add((boxes[i], boxes[j]));
        foreach (var pair in touching)
            Tell(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        foreach (var pair in contacts.Where(p => !touching.Contains(p)).ToList())
            Tell(pair, "OnTriggerExit2D");
        contacts = touching;
    }

    static void Tell((Collider2D a, Collider2D b) pair, string message)
    {
        foreach (var (to, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (script.started && IsRunning(script)) script.Send(message, other);
    }
}
