using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;

namespace Ixtelin.Synapse3.Darlene
{
    /// <summary>
    /// The top view of the Darlene: each button of the selected profile with its default function and
    /// what it is assigned to. Its DataContext is the page's DarleneVM. Clicking a button chooses it for
    /// assignment (DarleneModel.ButtonActionName).
    /// </summary>
    public class DarleneTopViewControl : UserControl, ICustomizeView
    {
        private const double DisabledOpacity = 0.4;
        private const double InvalidForOBMOpacity = 0.7;

        private readonly StackPanel groupsPanel = new StackPanel();
        private readonly Dictionary<ButtonModel, Button> buttonElements = new Dictionary<ButtonModel, Button>();

        public DarleneTopViewControl()
        {
            Content = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Content = groupsPanel
            };
            DataContextChanged += DarleneTopViewControl_DataContextChanged;
        }

        /// <summary>
        /// Asked before another button is chosen: a handler returns true when the assignment being
        /// edited has unsaved changes (then the page, not the top view, moves the focus).
        /// </summary>
        public event Func<bool> CheckDirtyChanges;

        private DarleneProfile SelectedProfile
        {
            get
            {
                DarleneVM darleneVM = DataContext as DarleneVM;
                return darleneVM == null ? null : darleneVM.SelectedProfile;
            }
        }

        /// <summary>
        /// Shows the button groups of the selected profile again (all of them: the filter is the button list's),
        /// each button bound to its assignment.
        /// </summary>
        public void AssignmentBinding()
        {
            groupsPanel.Children.Clear();
            buttonElements.Clear();

            DarleneProfile profile = SelectedProfile;
            if (profile != null)
            {
                foreach (ButtonGroup group in profile.GetSetButtonGroup)
                {
                    groupsPanel.Children.Add(new TextBlock { Text = group.GroupName, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 8, 0, 4) });

                    WrapPanel buttonsPanel = new WrapPanel();
                    foreach (ButtonModel button in group.ButtonList)
                    {
                        Button element = CreateButtonElement(button);
                        buttonElements[button] = element;
                        buttonsPanel.Children.Add(element);
                    }
                    groupsPanel.Children.Add(buttonsPanel);
                }
            }

            SetDisabledState();
            UpdateZIndex(null);
        }

        /// <summary>
        /// Disables the view when no profile is selected and each button that is disabled; dims the
        /// buttons whose assignment the on-board memory cannot keep.
        /// </summary>
        public void SetDisabledState()
        {
            IsEnabled = SelectedProfile != null;
            foreach (KeyValuePair<ButtonModel, Button> pair in buttonElements)
            {
                pair.Value.IsEnabled = !pair.Key.IsDisabled;
                pair.Value.Opacity = pair.Key.IsDisabled ? DisabledOpacity : pair.Key.IsInvalidForOBM ? InvalidForOBMOpacity : 1.0;
            }
        }

        /// <summary>
        /// Brings the given button (or, for null, the focused ones) in front of the others.
        /// </summary>
        public void UpdateZIndex(ButtonModel selectedButton)
        {
            foreach (KeyValuePair<ButtonModel, Button> pair in buttonElements)
            {
                bool isInFront = selectedButton == null ? pair.Key.IsFocused : pair.Key == selectedButton;
                Panel.SetZIndex(pair.Value, isInFront ? 1 : 0);
            }
        }

        private Button CreateButtonElement(ButtonModel button)
        {
            TextBlock nameText = new TextBlock { FontWeight = FontWeights.SemiBold };
            nameText.SetBinding(TextBlock.TextProperty, new Binding(nameof(ButtonModel.DefaultValue)) { Source = button });

            TextBlock assignmentText = new TextBlock();
            assignmentText.SetBinding(TextBlock.TextProperty, new Binding(nameof(ButtonModel.AssignmentValue)) { Source = button });

            StackPanel content = new StackPanel();
            content.Children.Add(nameText);
            content.Children.Add(assignmentText);

            Button element = new Button
            {
                Content = content,
                Tag = button,
                ToolTip = button.ButtonKey,
                Margin = new Thickness(4),
                Padding = new Thickness(6, 2, 6, 2)
            };
            element.Click += ButtonElement_Click;
            return element;
        }

        private void ButtonElement_Click(object sender, RoutedEventArgs e)
        {
            ButtonModel button = (ButtonModel)((Button)sender).Tag;
            DarleneVM darleneVM = DataContext as DarleneVM;
            if (darleneVM == null)
            {
                return;
            }

            bool hasDirtyChanges = CheckDirtyChanges != null && CheckDirtyChanges();
            if (!hasDirtyChanges)
            {
                foreach (ButtonModel other in buttonElements.Keys)
                {
                    other.IsFocused = other == button;
                }
                UpdateZIndex(button);
            }
            darleneVM.GetDarlene.ButtonActionName = button.ButtonKey;
        }

        private void DarleneTopViewControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AssignmentBinding();
        }
    }
}
