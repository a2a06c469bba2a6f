/*
 * Wraps a workflow stage so it can appear as a node in the administrator's Windows Forms tree
 * view. The icon comes from the stage type, and the label shows the folder count. Child nodes for
 * folders and actions are created through the tree node factory, and a StageControl renders the
 * stage's details. Refresh passes straight through to the stage.
 */
using System;
using System.Windows.Forms;

using FreeFlow;
using FreeFlow.Administration;

namespace FreeFlowAdministrator
{
    public class StageAdaptor : Adaptor, IRefreshable
    {
        private Stage stage;

        public StageAdaptor(Stage stage)
        {
            this.stage = stage;
        }

        /// <summary>
        /// Index into the tree's image list, chosen by stage type; any type without a case here
        /// throws.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                switch (stage.StageType)
                {
                    case StageType.InputQueue:
                        return 0;
                    case StageType.Resequencer:
                        return 5;
                    case StageType.PrintAggregator:
                        return 16;
                    case StageType.Join:
                        return 17;
                    case StageType.PrintElementRouter:
                        return 18;
                    case StageType.Normal:
                        return 2;
                    case StageType.CDScanner:
                        return 28;
                    default:
                        throw new FreeFlowException("Unrecognized stage type - " + stage.StageType);
                }
            }
        }

        public override void AddChildren(TreeNode node)
        {
            // The folders node appears only when the stage has at least one folder.
            if (stage.Folders.Count > 0)
            {
                TreeNode childNode = TreeNodeFactory.CreateTreeNode(new FoldersAdaptor(stage.Folders));
                node.Nodes.Add(childNode);
            }

            // Join stages get no actions node; every other type does.
            if (stage.StageType != StageType.Join)
            {
                TreeNode childNode = TreeNodeFactory.CreateTreeNode(new ActionsAdaptor(stage.Actions));
                node.Nodes.Add(childNode);
            }
        }

        public override string Text
        {
            get
            {
                // A stage named "Review" with 3 folders reads "Review (3 folders)".
                return stage.Name + " (" + stage.Folders.Count + " folders)";
            }
        }

        public override Control GetRenderer()
        {
            // Each call builds a new control and loads the stage into it.
            StageControl stageControl = new StageControl();
            stageControl.LoadStage(stage);
            return stageControl;
        }

        public override object Object
        {
            get
            {
                return stage;
            }
        }

        public void Refresh()
        {
            stage.Refresh();
        }
    }
}
