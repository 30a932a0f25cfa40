/*
 * Hands out one shared instance per name of a UserControl type from this assembly, creating it by
 * reflection on first request and caching it in a static dictionary for the life of the process. A
 * request first checks the cache, then takes a lock on the dictionary, checks again and only then
 * creates, so two threads asking for a new name end up with one instance. When a parent is given,
 * the returned panel is placed in it and docked to fill it. Creation failures are logged and yield
 * null.
 */
namespace QuataLia.AdPlayListEditor
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    public sealed class UserControlCollection
    {
        /// <summary>
        /// Keys are the names exactly as passed and are compared case-sensitively, while creation
        /// ignores case, so "A.B" and "a.b" would give two separate instances.
        /// </summary>
        private static Dictionary<string, UserControl> m_FormCollection = new Dictionary<string, UserControl>();

        /// <summary>
        /// Private so the class is used only through its static methods.
        /// </summary>
        private UserControlCollection()
        {
        }

        public static T GetControl<T>(string controlName) where T: UserControl
        {
            return GetControl<T>(controlName, null);
        }

        public static T GetControl<T>(string controlName, Control parentControl) where T: UserControl
        {
            Dictionary<string, UserControl> dictionary;
            T control = default(T);
            if (m_FormCollection.ContainsKey(controlName))
            {
                // If a cached entry is requested with a T it is not an instance of, the cast
                // throws InvalidCastException here, because only creation errors are caught.
                control = (T) m_FormCollection[controlName];
            }
            else
            {
                Monitor.Enter(dictionary = m_FormCollection);
                try
                {
                    if (!m_FormCollection.ContainsKey(controlName))
                    {
                        try
                        {
                            // The name must be a full type name in this assembly. Matching ignores
                            // case, and a public or non-public parameterless constructor is
                            // accepted. A type that is not a T fails the cast and reaches the last
                            // catch.
                            control = (T) typeof(UserControlCollection).Assembly.CreateInstance(controlName, true, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
                        }
                        catch (ArgumentNullException)
                        {
                            AppLogger.Log(AppLogger.LoggerLevel.Exception, "Name of the control to be created can't be null.");
                        }
                        catch (ArgumentException)
                        {
                            AppLogger.Log(AppLogger.LoggerLevel.Exception, "Name of the control to be created can't be empty.");
                        }
                        catch (MissingMethodException)
                        {
                            AppLogger.Log(AppLogger.LoggerLevel.Exception, "The specified constructor can't be found in the control to be created.");
                        }
                        catch
                        {
                            AppLogger.Log(AppLogger.LoggerLevel.Exception, "The specified control can't be created.");
                        }
                        // Only a created panel is stored; after a failure null is returned and the
                        // next call tries again.
                        if (control != null)
                        {
                            m_FormCollection.Add(controlName, control);
                        }
                    }
                    else
                    {
                        control = (T) m_FormCollection[controlName];
                    }
                }
                finally
                {
                    Monitor.Exit(dictionary);
                }
            }
            if (parentControl != null && control != null)
            {
                // Adding the same cached instance under a new parent moves it there, since a
                // WinForms control has one parent at a time.
                parentControl.Controls.Add(control);
                control.Dock = DockStyle.Fill;
            }
            return control;
        }
    }
}
