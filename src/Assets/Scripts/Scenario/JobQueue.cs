/*
 * A first-in, first-out queue of scenario XML command nodes that are handed out one at a time. The
 * constructors fill it from an existing node or from an XML string. In both cases only the direct
 * element children of the root are queued, in document order. Callers then take nodes out with
 * Dequeue and may push more with Enqueue.
 */
using System.Collections.Generic;
using System.Xml;

namespace Scenario
{
    /// <summary>
    /// 시나리오 XML의 명령(노드)을 차례로 꺼내 주는 줄
    /// </summary>
    public class JobQueue
    {
        private Queue<XmlNode> _jobs = new Queue<XmlNode>();

        // 다 끝나면 ScenarioManager가 줄을 지운다.
        public bool anonymous = false;

        public int Count { get { return _jobs.Count; } }

        // 이 줄에서 꺼내 아직 실행 중인 명령 수
        public int ActiveCount { get; set; }

        public JobQueue()
        {
        }

        public JobQueue(XmlNode node)
        {
            EnqueueChildren(node);
        }

        public JobQueue(string xml)
        {
            LoadString(xml);
        }

        public void LoadString(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            EnqueueChildren(doc.DocumentElement);
        }

        private void EnqueueChildren(XmlNode node)
        {
            // Only element children are queued; text, comment and other node types are skipped, so
            // a root holding two elements and some whitespace yields exactly two jobs.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                    _jobs.Enqueue(child);
            }
        }

        public void Enqueue(XmlNode node)
        {
            _jobs.Enqueue(node);
        }

        public XmlNode Dequeue()
        {
            // Throws InvalidOperationException when the queue is empty, so check Count first.
            return _jobs.Dequeue();
        }

        public void ClearQueue()
        {
            _jobs.Clear();
        }
    }
}
