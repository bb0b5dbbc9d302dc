// Stand-in for the host simulator's API (nodes of its data tree and its wizard plot), written
// from the plug-in's calls. The real host is not here and is not rebuilt.
using System.Collections.Generic;
using System.Linq;

namespace BelneLia.LanroVex.Happ
{
    public interface IHApplication
    {
        IHNode Tree { get; }
    }

    public interface IHNode
    {
        /// <summary>
        /// Finds a node below this one; the path's parts are split at '\' and '/'.
        /// </summary>
        IHNode FindNode(string path);

        IList<IHNode> Elements { get; }

        /// <summary>
        /// The node's value as a string; Type.Missing asks for the value itself.
        /// </summary>
        string this[object attribute] { get; }

        IHApplication Application { get; }
    }

    public interface IHWizardPlot
    {
        string Title { get; set; }
        string UnitsComboText { get; set; }

        void Clear();
        void RemoveAllDependentVariable();
        void AddDependentVariable(IHNode node, string path);
        void SetIndependentVariable(IHNode node, string path);
    }

    /// <summary>
    /// A node of the host's tree, as the host builds it.
    /// </summary>
    public class HNode : IHNode
    {
        /// <summary>
        /// Makes the root of a tree.
        /// </summary>
        public HNode()
        {
            Name = string.Empty;
            Application = new HApplication(this);
        }

        private HNode(string name, HNode parent)
        {
            Name = name;
            Application = parent.Application;
        }

        public string Name { get; }
        public string Value { get; set; }
        public IHApplication Application { get; }
        public IList<IHNode> Elements { get; } = new List<IHNode>();

        public string this[object attribute]
        {
            get { return Value; }
        }

        public IHNode FindNode(string path)
        {
            return Walk(path, false);
        }

        /// <summary>
        /// Sets the value of the node at the path, making the nodes on the way that are missing.
        /// </summary>
        public void Set(string path, string value)
        {
            Walk(path, true).Value = value;
        }

        private HNode Walk(string path, bool create)
        {
            HNode node = this;
            foreach (string part in path.Split(new[] { '\\', '/' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                HNode child = node.Elements.Cast<HNode>().FirstOrDefault(e => e.Name == part);
                if (child == null)
                {
                    if (!create)
                        return null;
                    child = new HNode(part, node);
                    node.Elements.Add(child);
                }
                node = child;
            }
            return node;
        }
    }

    public class HApplication : IHApplication
    {
        public HApplication(IHNode tree)
        {
            Tree = tree;
        }

        public IHNode Tree { get; }
    }

    /// <summary>
    /// The host's wizard plot: keeps what it is given so it can be read back.
    /// </summary>
    public class CHWizardPlot : IHWizardPlot
    {
        public string Title { get; set; }
        public string UnitsComboText { get; set; }
        public string IndependentVariable { get; private set; }
        public List<string> DependentVariables { get; } = new List<string>();

        public void Clear()
        {
            Title = null;
            UnitsComboText = null;
            IndependentVariable = null;
            DependentVariables.Clear();
        }

        public void RemoveAllDependentVariable()
        {
            DependentVariables.Clear();
        }

        public void AddDependentVariable(IHNode node, string path)
        {
            DependentVariables.Add(path);
        }

        public void SetIndependentVariable(IHNode node, string path)
        {
            IndependentVariable = path;
        }
    }
}
