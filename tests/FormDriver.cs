using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Model代码生成器.Tests
{
    /// <summary>
    /// Drives a form as a user would: fills and reads its controls, clicks its buttons and answers
    /// the dialogs that a click opens.
    /// </summary>
    static class FormDriver
    {
        public static T Get<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>An answer that presses the dialog's button with this text, such as "OK" or "Yes".</summary>
        public static Action<Form> Press(string text)
        {
            return dialog => dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Clicks the button and answers each dialog that it opens with the next answer, in order.
        /// Returns the texts of the message boxes shown; a dialog left without an answer is closed
        /// with its first button and listed as unexpected.
        /// </summary>
        public static List<string> Click(Button button, params Action<Form>[] answers)
        {
            var messages = new List<string>();
            var pending = new Queue<Action<Form>>(answers);
            var answered = new HashSet<Form>();
            FieldInfo messageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!dialog.Modal || !dialog.Visible || !answered.Add(dialog)) continue;
                        if (messageText.DeclaringType.IsInstanceOfType(dialog)) messages.Add((string)messageText.GetValue(dialog));
                        if (pending.Count > 0)
                        {
                            pending.Dequeue()(dialog);
                        }
                        else
                        {
                            messages.Add("unexpected dialog: " + dialog.Text);
                            dialog.Controls.OfType<Button>().First().PerformClick();
                        }
                    }
                };
                timer.Start();
                button.PerformClick();
            }
            Xunit.Assert.Empty(pending);
            return messages;
        }
    }
}
