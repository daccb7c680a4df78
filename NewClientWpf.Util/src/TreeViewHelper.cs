using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Model;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace NewClientWpf.Util
{
	public static class TreeViewHelper
	{
		/// <summary>
		/// Collects group and its ancestors, nearest first, stopping at a null parent.
		/// GetTreeViewItem consumes this list as the path to follow.
		/// </summary>
		public static void GetParentNode(DeviceNode group, List<DeviceNode> parentNodes)
		{
			if (group == null)
				return;
			parentNodes.Add(group);
			GetParentNode(group.ParentNode, parentNodes);
		}

		/// <summary>
		/// The selection is dispatched to the UI thread only after a container is found.
		/// </summary>
		public static void SelectItem(this TreeView treeView, object item, List<DeviceNode> parentNodes)
		{
			var tvItem = GetTreeViewItem(treeView, item, parentNodes);
			if (tvItem != null)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					tvItem.BringIntoView();
					tvItem.IsSelected = true;
				});
			}
		}

		// Search for the TreeViewItem that holds the given item. 
		public static TreeViewItem GetTreeViewItem(ItemsControl container, object item, List<DeviceNode> parentNodes)
		{
			// Walks down the group path. parentNodes holds the groups still to pass and is emptied
			// as they are entered, so the caller's list is changed. Channel containers and groups
			// not on the path are skipped, and vehicle containers are treated as leaves.
			if (container == null)
				return null;
			if((container.DataContext as ChannelNode) != null)
				return null;
			var group = container.DataContext as DeviceGroupNode;
			if (group != null)
			{
				if (!parentNodes.Exists(p => p.Id == group.Id))
				{
					return null;
				}
				parentNodes.RemoveAll(g => g.Id == group.Id);
			}
			// Reference comparison, so item must be the same object that is bound.
			if (container.DataContext == item)
			{
				container.Focus();
				((TreeViewItem)container).IsSelected = true;
				return container as TreeViewItem;
			}
			if ((container.DataContext as VehicleNode) != null)
				return null;

			//Expand the current container
			if (container is TreeViewItem && !((TreeViewItem)container).IsExpanded)
			{
				container.SetValue(TreeViewItem.IsExpandedProperty, true);
			}

			//Try to generate the ItemsPresenter and the ItemsPanel.
			//by calling ApplyTemplate.  Note that in the 
			//virtualizing case even if the item is marked 
			//expanded we still need to do this step in order to 
			//regenerate the visuals because they may have been virtualized away.
			if (container.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
			{
				container.ApplyTemplate();
			}

			var itemsPresenter = (ItemsPresenter)container.Template.FindName("ItemsHost", container);
			if (itemsPresenter != null)
			{
				itemsPresenter.ApplyTemplate();
			}
			else
			{
				// The Tree template has not named the ItemsPresenter, 
				// so walk the descendents and find the child.
				itemsPresenter = FindVisualChild<ItemsPresenter>(container);
				if (itemsPresenter == null)
				{
					container.UpdateLayout();
					itemsPresenter = FindVisualChild<ItemsPresenter>(container);
				}
			}

			var itemsHostPanel = VisualTreeHelper.GetChild(itemsPresenter, 0) as Panel;

			// While groups remain on the path, every child is tried. Once the path is empty, only
			// the child equal to item is descended into.
			for (int i = 0, count = container.Items.Count; i < count; i++)
			{
				// A vehicle reached while groups remain ends the search at this level, so child
				// groups are expected to come before vehicles.
				if (parentNodes.Any() && container.Items[i] is VehicleNode)
				{
					return null;
				}
				if (parentNodes.Any() || container.Items[i] == item)
				{
					TreeViewItem subContainer;
					if (itemsHostPanel is MyVirtualizingStackPanel)
					{
						((MyVirtualizingStackPanel)itemsHostPanel).BringIntoView(i);
						subContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
					}
					else
					{
						// Bring the item into view so 
						// that the container will be generated.
						subContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
						if (subContainer != null)
						{
							subContainer.BringIntoView();
						}
					}

					// A branch expanded during a search that did not find the item is collapsed
					// again.
					if (subContainer != null)
					{
						var resultContainer = GetTreeViewItem(subContainer, item, parentNodes);
						if (resultContainer != null)
							return resultContainer;
						//Search the next level for the object.
						//Found the correct node, so stop searching.
						//If the child items were not expanded, then collapse them
						subContainer.IsExpanded = false;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Depth-first search that returns the first match, checking each child before its
		/// descendants.
		/// </summary>
		private static T FindVisualChild<T>(Visual visual) where T : Visual
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
			{
				Visual child = (Visual)VisualTreeHelper.GetChild(visual, i);
				if (child != null)
				{
					T correctlyTyped = child as T;
					if (correctlyTyped != null)
					{
						return correctlyTyped;
					}
					T descendent = FindVisualChild<T>(child);
					if (descendent != null)
					{
						return descendent;
					}
				}
			}
			return null;
		}
	}
}
