/*
 * Runs one scenario command taken from a JobQueue. ReadJob dequeues an XML node, copies its
 * attributes into a string map, creates the command through ScenarioManager by the node name,
 * parses it and starts it. Proc is then called each frame until the command's Update returns true.
 * The queue's ActiveCount rises when a job starts and falls exactly once when it is released, so
 * the queue can count running jobs. Commands read their settings through GetValue, converted with
 * the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Scenario
{
    /// <summary>
    /// 실행 중인 시나리오 명령 하나: 노드의 속성 값과 명령 객체를 들고 매 프레임 진행한다.
    /// </summary>
    public class JobContext
    {
        private Dictionary<string, string> _values = new Dictionary<string, string>();
        private Dictionary<string, object> _objects = new Dictionary<string, object>();
        private JobQueue _queue;
        private XmlNode _node;
        private ScenarioMethod _method;

        public bool Active { get; private set; }

        public void ReadJob(JobQueue queue)
        {
            _queue = queue;
            // The queue must hold a node; the context keeps a reference to the queue for Release.
            _node = queue.Dequeue();
            // Clears the last job's attributes so a reused context does not carry them over;
            // _objects is cleared in Release instead.
            _values.Clear();
            foreach (XmlAttribute attribute in _node.Attributes)
                _values[attribute.Name] = attribute.Value;

            _method = MonoBehaviourInstance<ScenarioManager>.inst.CreateMethod(_node.Name);
            _method.Parse(_values, _node.OuterXml);

            Active = true;
            // The count rises before Start, so a command that releases itself inside Start still
            // leaves it balanced.
            _queue.ActiveCount++;
            _method.Start(this);
        }

        public void Proc()
        {
            // Update returning true means the command has finished.
            if (_method.Update(this))
                Release();
        }

        public void Release()
        {
            // The guard keeps a second Release from lowering ActiveCount twice.
            if (!Active)
                return;
            Active = false;
            _queue.ActiveCount--;
            _objects.Clear();
            _method.Release();
        }

        public XmlNode GetJobNode()
        {
            return _node;
        }

        public bool IsContainsValue(string key)
        {
            return _values.ContainsKey(key);
        }

        public string GetValue(string key)
        {
            string value;
            // A missing key gives null rather than throwing.
            return _values.TryGetValue(key, out value) ? value : null;
        }

        public T GetValue<T>(string key)
        {
            string value = GetValue(key);
            if (value == null)
                return default(T);
            // A missing key gives default(T), such as 0 for int. The invariant culture reads "1.5"
            // as 1.5 in every locale, and text that cannot be converted throws.
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetValue(string key, string value)
        {
            // Overwrites or adds a value that GetValue sees until the next ReadJob clears the map.
            _values[key] = value;
        }

        public void SetObject(string key, object value)
        {
            _objects[key] = value;
        }
    }
}
