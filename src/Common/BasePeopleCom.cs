/*
 * Base component for walking characters. It joins the state machine inherited from BaseFSMCom,
 * where walk, idle and other BaseState objects are set through ChangeState, to an ordered task
 * list. Awake picks which child mesh is shown, caches its renderers, hand and head bones and
 * AnimCom, and then fetches the NavMeshAgent. Start records the spawn point and either enters the
 * task at currentTaskIndex or goes idle. Each Update moves on to the next task once the current
 * one reports finished, then runs the current task, which usually drives movement through MoveTo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BasePeopleCom : BaseFSMCom
{
    public NavMeshAgent agent;
    public AnimCom anim;
    /// <summary>
    /// The entered task. After the last task finishes it stays set, so Update keeps calling Excute
    /// on it.
    /// </summary>
    public BaseTask currentTask;
    public List<BaseTask> tasks = new List<BaseTask>();
    /// <summary>
    /// Index of currentTask in tasks; StartNextTask increments it and RemoveAllTask resets it to 0.
    /// </summary>
    public int currentTaskIndex = 0;
    public string currentTaskStr;

    public List<Renderer> meshs = new List<Renderer>();
    /// <summary>
    /// Candidate mesh children; only the entry whose name equals meshName, or the single entry,
    /// stays active.
    /// </summary>
    public List<GameObject> meshRoots = new List<GameObject>();
    public GameObject meshRoot;
    public string meshName;
    /// <summary>
    /// Captured in Start and used as the return target by GoBackToBirthPosAndDie.
    /// </summary>
    public Vector3 birthPos;
    public Action<QueueCom> onExitQueueCb;
    public Transform leftHand, rightHand, head;
    public EvtModel evt;

    [HideInInspector] public string idleAnimName, walkAnimName,sitAnimName;

    protected override void Awake()
    {
        base.Awake();
        // Clip names are set first because subclass InitMesh overrides can call InitAnimName again
        // after they find extra parts.
        InitAnimName();
        InitMesh();
        // InitAnim reads meshRoot, so it has to run after InitMesh has chosen it.
        InitAnim();
        InitAgent();
    }

    public virtual void InitAnimName()
    {
        idleAnimName = People.Stand;
        walkAnimName = People.Walk;
        sitAnimName = People.Sitting;
    }

    public void InitAgent()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    public EvtModel GetEvtModel()
    {
        return evt;
    }

    public virtual void Start()
    {
        birthPos = transform.position;
        if (tasks.Count > 0)
        {
            StartCurrentTask();
        } else
        {
            Idle();
        }
    }

    public void SetMeshName(string n)
    {
        meshName = n;
        InitMesh();
        InitAnim();
    }

    public string GetPrisonerMesh()
    {
        // Returns the first info string of the active mesh's InfoCom, or null when meshRoot is
        // null.
        return meshRoot?.GetComponent<InfoCom>().infos[0];
    }

    public string GetCurrentMesh()
    {
        for (int i = 0; i < meshRoots.Count; i++)
        {
            if (meshRoots[i].activeSelf)
            {
                return meshRoots[i].name;
            }
        }
        // Returns an empty string when no candidate is active.
        return "";
    }

    public void RandomSelectMesh()
    {
        // The int overload of Random.Range excludes its upper bound, so any index from 0 to
        // Count-1 can be chosen.
        string selectedName = meshRoots[UnityEngine.Random.Range(0, meshRoots.Count)].name;
        SetMeshName(selectedName);
    }

    public void InitAnim()
    {
        anim = meshRoot.GetComponent<AnimCom>();
    }

    public virtual void InitMesh()
    {
        // Falls back to this object when the list is empty or no candidate name matches meshName.
        meshRoot = gameObject;
        meshs.Clear();
        // With exactly one candidate, that candidate is activated whatever meshName holds.
        if (meshRoots.Count == 1)
        {
            meshRoots[0].SetActive(true);
            meshRoot = meshRoots[0];
        } else
        {
            for (int i = 0; i < meshRoots.Count; i++)
            {
                bool isActive = meshRoots[i].name.Equals(meshName);
                meshRoots[i].SetActive(isActive);
                if (isActive)
                {
                    meshRoot = meshRoots[i];
                }
            }
        }
        // Walks the chosen hierarchy, collecting every Renderer for MeshActive and caching the
        // hand and head transforms by their fixed child names.
        meshRoot.IterateGameObject((g) =>
        {
            if (g.GetComponent<Renderer>() != null)
            {
                meshs.Add(g.GetComponent<Renderer>());
            }
            if (g.name.Equals("Forearm_L_2"))
            {
                leftHand = g.transform;
            }
            else if (g.name.Equals("Forearm_R_2"))
            {
                rightHand = g.transform;
            }
            if (g.name.Equals("polySurface181"))
            {
                head = g.transform;
            }
        });
    }

    protected override void Update()
    {
        base.Update();
        // A finished task with no successor stays current; StartNextTask is called only when
        // another task follows it.
        if (GetCurrentTask() != null)
        {
            if (GetCurrentTask().IsFinish())
            {
                if (HasNextTask())
                {
                    StartNextTask();
                }
            }
        }
        if (GetCurrentTask() != null)
        {
            // Exposes the running task's type name in a public field.
            currentTaskStr = GetCurrentTask().GetType().ToString();
            GetCurrentTask().Excute();
        }
    }

    public virtual void MoveTo(Vector3 pos, Action callback)
    {
        // Walking is a state rather than a task. The walk state switches to idle on arrival and
        // then runs the callback.
        ChangeState(new BasePeopleWalkState(this, pos, callback));
    }

    public void MoveTo(Vector3 pos)
    {
        MoveTo(pos, null);
    }

    public void SetDestination(Vector3 p)
    {
        agent.SetDestination(p);
    }

    public Vector3 GetDestin()
    {
        return agent.destination;
    }

    public void PlayAnim(string animName)
    {
        anim?.Play(animName);
    }

    public void TriggerAnim(string animName)
    {
        anim?.Trigger(animName);
    }

    public void SetBoolAnim(string animName, bool value)
    {
        anim?.SetBool(animName, value);
    }

    public void Idle()
    {
        ChangeState(new BasePeopleIdleState(this));
    }

    public virtual void GoBackToBirthPosAndDie()
    {
        // Exits the current task and drops the whole queue, leaving only a single GoToDeadTask
        // toward the spawn point.
        RemoveAllTask();
        tasks.Add(new GoToDeadTask(this,birthPos));
        StartCurrentTask();
    }

    public bool IsIdle()
    {
        return GetCurrentState() is BasePeopleIdleState;
    }

    public void AddTask(BaseTask t)
    {
        // Adding the same task instance a second time is ignored.
        if (!tasks.Contains(t))
        {
            tasks.Add(t);
        }
    }

    public bool HasTask(BaseTask t)
    {
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i] == t)
            {
                return true;
            }
        }
        return false;
    }

    public void RemoveTask(BaseTask t)
    {
        tasks.Remove(t);
    }

    public void RemoveAllTask()
    {
        // The index is reset and the current task exited before the list is cleared, so the next
        // StartCurrentTask begins at the new first task.
        currentTaskIndex = 0;
        if (currentTask != null)
        {
            currentTask.Exit();
            currentTask = null;
        }

        tasks.Clear();
    }

    public BaseTask GetCurrentTask()
    {
        return currentTask;
    }

    public bool HasNextTask()
    {
        // True only if a task exists after the index. Example: with 3 tasks and index 1, 2 > 1 is
        // true; at index 2 it is false.
        return tasks.Count - 1 > currentTaskIndex;
    }

    public void StartCurrentTask()
    {
        // An index past the end does nothing and leaves currentTask as it was.
        if (currentTaskIndex < tasks.Count)
        {
            // Stops the same task from being entered twice when this is called repeatedly.
            if (currentTask != tasks[currentTaskIndex])
            {
                currentTask = tasks[currentTaskIndex];
                currentTask.Enter();
            }
        }
    }

    public void StartNextTask()
    {
        if (GetCurrentTask() != null)
        {
            GetCurrentTask().Exit();
        }
        currentTaskIndex++;
        StartCurrentTask();
    }

    public bool IsCurrentTaskFinish()
    {
        // Needs a current task; with none set this throws.
        return currentTask.IsFinish();
    }

    public void MeshActive(bool active)
    {
        // Only the cached renderers are toggled, so the object stays active and its agent, state
        // and tasks keep updating.
        for (int i = 0; i < meshs.Count; i++)
        {
            meshs[i].enabled = active;
        }
    }

    public void OnExitQueue(QueueCom q)
    {
        // Forwards to whatever handler was stored in onExitQueueCb; nothing happens if none is
        // set.
        onExitQueueCb?.Invoke(q);
    }

    public void SetAgentEnable(bool enable)
    {
       agent.enabled = enable;
    }
}
