/*
 * Runs scripted scenario sequences. Each scenario's data becomes a JobQueue, and every frame the
 * manager pulls jobs off the queues into pooled JobContext objects and then advances the active
 * ones. Command names in scenario data map to ScenarioMethod subclasses, found by reflection in
 * the Scenario.ScenarioMethods namespace and keyed by the id their GetID returns. A queue loads
 * new jobs only while it reports no active jobs, and non-blocking jobs let the next job load in
 * the same pass. A string switch table lets commands such as choices set flags that conditions
 * later read. Reload and release wait for a fixed update in a coroutine, then release active
 * contexts and destroy the GameObjects listed in managed.
 */
using BlackSurvival.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Scenario
{
    public class ScenarioManager : MonoBehaviourInstance<ScenarioManager>
    {
        /// <summary>
        /// Maps each command id to the ScenarioMethod type that CreateMethod instantiates;
        /// Dictionary.Add throws if two classes report the same id.
        /// </summary>
        private Dictionary<string, Type> methodTypes;
        /// <summary>
        /// Reusable job contexts. GetJobContext appends a new one when all are busy, and the list
        /// only shrinks through Reset.
        /// </summary>
        private List<JobContext> contextPool;
        /// <summary>
        /// Queues polled by LoadProcess. Anonymous queues are dropped once drained and idle, and
        /// the others stay bound.
        /// </summary>
        private List<JobQueue> jobLines;
        /// <summary>
        /// Scenario-wide string flags, written by SetSwitch and read by GetSwitch.
        /// </summary>
        private Dictionary<string, string> switchDic;
        /// <summary>
        /// Objects that ClearContext destroys on reload or release.
        /// </summary>
        public List<GameObject> managed = new List<GameObject>();

        /// <summary>
        /// Number of contexts Init preallocates.
        /// </summary>
        private const int JOB_CONTEXT_MIN = 5;

        public void Awake()
        {
            methodTypes = new Dictionary<string, Type>();
            contextPool = new List<JobContext>();
            jobLines = new List<JobQueue>();
            switchDic = new Dictionary<string, string>();

            // The door manager is looked up only when its static inst is unset, under the child
            // path "Ingame_Door" of this object's parent.
            if (DoorAnimationManager.inst == null)
                DoorAnimationManager.inst = transform.parent.FindComponent<DoorAnimationManager>("Ingame_Door");

            // Init runs Reset, so it must come before the queues are bound or it would clear them.
            Init();

            List<ScenarioInfo> sceScenarioInfosrios = ScenarioLoader.Instance.GetScenarioData();
            if (sceScenarioInfosrios.Count > 0)
            {
                for (int i = 0; i < sceScenarioInfosrios.Count; i++)
                {
                    // Each scenario gets its own queue, and LoadProcess advances all bound queues
                    // side by side.
                    BindQueue(new JobQueue(sceScenarioInfosrios[i].data));
                }
            }
        }
        public void Init()
        {
            // Reset also empties the pool, so after Init the pool holds exactly JOB_CONTEXT_MIN
            // fresh contexts.
            Reset();

            for (int i = 0; i < JOB_CONTEXT_MIN; i++)
                contextPool.Add(new JobContext());

            // 명령어 불러오기
            AddMethodGroup("Scenario.ScenarioMethods");
        }

        private void Reset()
        {
            methodTypes.Clear();
            jobLines.Clear();
            contextPool.Clear();
            switchDic.Clear();
        }

        public void AddMethodGroup(string groupName)
        {
            // Scans every type in the executing assembly. Each class whose namespace equals
            // groupName exactly is created once with its parameterless constructor to read its id,
            // so it must derive from ScenarioMethod. Constructor side effects, such as looking up
            // UI components, happen at this point.
            var classes = Assembly.GetExecutingAssembly().GetTypes();
            for (int i = 0; i < classes.Length; i++)
            {
                if (classes[i].IsClass && classes[i].Namespace == groupName)
                {
                    Type t = classes[i];
                    string id = ((ScenarioMethod)Activator.CreateInstance(t)).GetID();
                    methodTypes.Add(id, t);
                }
            }
        }

        public ScenarioMethod CreateMethod(string id)
        {
            // Each call creates a fresh instance, so per-job fields such as endTime are not shared
            // between jobs. Static fields such as the shared UI references are shared.
            if (methodTypes.TryGetValue(id, out Type it))
                return (ScenarioMethod)Activator.CreateInstance(it);

            throw new Exception("Failed to find scenario method " + id);
        }

        public string GetSwitch(string key)
        {
            // A missing key yields null, and Condition compares against "true", so an unset switch
            // counts as false.
            if (switchDic.TryGetValue(key, out string value))
                return value;

            return null;
        }

        public void SetSwitch(string key, string value)
        {
            // A later write to the same key replaces the earlier value.
            if (switchDic.Keys.Contains(key))
                switchDic[key] = value;
            else
                switchDic.Add(key, value);
        }

        public void Update()
        {
            // Queues are refilled before any context is advanced in this frame.
            LoadProcess();

            for (int i = 0; i < contextPool.Count; i++)
            {
                if (contextPool[i].Active)
                    contextPool[i].Proc();
            }
        }

        private void LoadProcess()
        {
            for (int i = 0; i < jobLines.Count; i++)
            {
                // A queue loads only when none of its jobs are active, so a blocking job holds
                // back the rest of its queue until it finishes.
                if (jobLines[i].ActiveCount == 0 && jobLines[i].Count > 0)
                    LoadNextJob(jobLines[i]);

                // A drained, idle anonymous queue is removed, and i-- keeps the loop on the
                // element that shifted into this slot.
                if (jobLines[i].ActiveCount == 0 && jobLines[i].Count == 0 && jobLines[i].anonymous)
                {
                    jobLines.RemoveAt(i);
                    i--;
                }
            }
        }


        /// <summary>
        /// Reads the next job into a free context. Unless that job's "block" value is "true", it
        /// recurses and loads the following job too, stopping after a blocking job or when the
        /// queue is empty. Example: with queue [fadeIn, img, dialogue, bgm] where only dialogue
        /// carries block="true", three contexts load in this pass and bgm waits until the queue's
        /// ActiveCount is back to 0.
        /// </summary>
        private void LoadNextJob(JobQueue jobQueue)
        {
            JobContext context = GetJobContext();
            context.ReadJob(jobQueue);

            string blockFlag = context.GetValue("block");


            // A missing flag counts as non-blocking, like any value other than "true".
            if (blockFlag == null || blockFlag != "true")
            {
                if (jobQueue.Count > 0)
                {
                    LoadNextJob(jobQueue);
                }
            }
        }

        /// <summary>
        /// Returns the first inactive context. If every context is busy, a new one is appended, so
        /// the pool grows to the largest number of simultaneous jobs.
        /// </summary>
        private JobContext GetJobContext()
        {
            JobContext context = null;

            for (int i = 0; i < contextPool.Count; i++)
            {
                if (contextPool[i].Active == false)
                {
                    context = contextPool[i];
                    break;
                }
            }

            //no context
            if (context == null)
            {
                context = new JobContext();
                contextPool.Add(context);
            }

            return context;
        }

        public void BindQueue(JobQueue jobQueue) => jobLines.Add(jobQueue);

        #region Reload
        /// <summary>
        /// The teardown waits for a fixed update inside a coroutine, not within this call.
        /// </summary>
        public void ReloadScenarios(List<ScenarioInfo> scenarios)
        {
            StartCoroutine(_ReloadScenarios(scenarios));
        }
        private IEnumerator _ReloadScenarios(List<ScenarioInfo> scenarios)
        {
            yield return new WaitForFixedUpdate();

            // Releases pooled textures and active contexts and destroys the managed objects. Init
            // then clears every table and re-registers commands before the new scenarios are
            // bound.
            MonoBehaviourInstance<UITexturePool>.inst.ReleaseAllTexture();
            ClearContext();

            Init();

            for (int i = 0; i < scenarios.Count; i++)
            {
                BindQueue(new JobQueue(scenarios[i].data));
            }
        }
        #endregion

        /// <summary>
        /// Same deferred teardown as reload, but Reset leaves the pool and the command table empty.
        /// CreateMethod throws for every id until Init runs again.
        /// </summary>
        public void Release()
        {
            StartCoroutine(_Release());
        }

        private IEnumerator _Release()
        {
            yield return new WaitForFixedUpdate();
            ClearContext();
            Reset();
        }

        /// <summary>
        /// Only active contexts get Release; inactive pooled ones are left untouched.
        /// </summary>
        private void ClearContext()
        {
            for (int i = 0; i < contextPool.Count; i++)
            {
                if (contextPool[i].Active)
                    contextPool[i].Release();
            }
            for (int i = 0; i < managed.Count; i++)
            {
                // Unity's null check also skips objects already destroyed elsewhere. Destroy takes
                // effect at the end of the frame.
                if (managed[i] != null)
                {
                    UnityEngine.Object.Destroy(managed[i]);
                    managed[i] = null;
                }
            }
            managed.Clear();
        }
        /// <summary>
        /// Shared builder for lookup paths, cleared by setting Length to 0 on each call.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Finds the child at "ObjectPosition/" plus targetName under this manager and returns its
        /// local or world position as a Vector2. For example, "center" is looked up as
        /// "ObjectPosition/center". A missing target logs an error and returns Vector2.zero, so
        /// callers place things relative to the origin.
        /// </summary>
        public Vector2 GetTargetPosition(string targetName, bool isLocal = true)
        {
            sb.Length = 0;
            sb.Append("ObjectPosition/");
            sb.Append(targetName);
            var target = transform.FindComponent<Transform>(sb.ToString());

            if (target == null)
            {
                AcLogger.LogError("[Cursor.GetTargetPosition] target is null");
                return Vector2.zero;
            }

            return (isLocal) ? target.localPosition : target.position;
        }

        protected override void _OnDestroy()
        {
            base._OnDestroy();

            // For a new user only the flag is cleared and ScenarioLoader keeps its data. Otherwise
            // the loader is cleared on destroy.
            if (AcSingleton<AcPlayerInfo>.Instance.isNewUser)
            {
                AcLogger.DebugBlue("[ScenarioManager.]New User");
                AcSingleton<AcPlayerInfo>.Instance.isNewUser = false;
            }
            else
            {
                ScenarioLoader.Instance.Clear();
            }
        }
    }
}
