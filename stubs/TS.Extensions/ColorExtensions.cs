// Stand-in for TS.Extensions' colour animation helper.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TS.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// A storyboard that turns the colour of item <paramref name="index"/> of the collection
        /// <paramref name="property"/> (e.g. a gradient stop) of the object named <paramref name="targetName"/>
        /// in <paramref name="scope"/> (or in its template) to <paramref name="color"/>.
        /// </summary>
        public static Storyboard CreateColorAnimation(this Color color, double seconds, string targetName, DependencyProperty property, FrameworkElement scope, int index)
        {
            var animation = new ColorAnimation(color, TimeSpan.FromSeconds(seconds));
            var target = (scope as Control)?.Template?.FindName(targetName, scope) ?? scope.FindName(targetName);
            Storyboard.SetTarget(animation, (DependencyObject)target);
            Storyboard.SetTargetProperty(animation, new PropertyPath($"(0)[{index}].(1)", property, GradientStop.ColorProperty));
            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            return storyboard;
        }
    }
}
