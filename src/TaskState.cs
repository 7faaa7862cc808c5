using System.Collections;
using UnityEngine;

/// <summary>
/// The running state of a Task. The routine is stepped by a wrapper coroutine on the hidden
/// "TaskManager" object, so stopping it ends the wrapper at its next step.
/// </summary>
public class TaskState
{
    private static TaskRunner _runner;

    private readonly IEnumerator _routine;
    private bool _running;
    private int _runCount;

    public bool Running
    {
        get { return _running; }
    }

    public TaskState(IEnumerator routine)
    {
        _routine = routine;
    }

    /// <summary>
    /// Starts the routine only if it is not already running, so a second Start never steps the
    /// same enumerator twice.
    /// </summary>
    public void Start()
    {
        if (_running)
            return;

        _running = true;
        _runCount++;
        Runner.StartCoroutine(Step(_runCount));
    }

    /// <summary>
    /// Starts the routine if needed, then waits until it ends or is stopped.
    /// </summary>
    public IEnumerator StartAndWait()
    {
        Start();
        while (_running)
            yield return null;
    }

    public void Stop()
    {
        _running = false;
    }

    private IEnumerator Step(int run)
    {
        // run keeps a wrapper left over from a stopped run from stepping a restarted one.
        while (_running && run == _runCount)
        {
            if (!_routine.MoveNext())
            {
                _running = false;
                yield break;
            }
            yield return _routine.Current;
        }
    }

    // Made again when destroyed, for example by a scene change that did not keep it.
    private static TaskRunner Runner
    {
        get
        {
            if (_runner == null)
            {
                GameObject manager = new GameObject("TaskManager");
                Object.DontDestroyOnLoad(manager);
                _runner = manager.AddComponent<TaskRunner>();
            }
            return _runner;
        }
    }

    private class TaskRunner : MonoBehaviour
    {
    }
}
