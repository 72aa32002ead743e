/*
 * Raises the platform's connection and measurement notifications and keeps their subscriber lists.
 * Each On… method hands one private delegate field to FireEvent and returns FireEvent's int result
 * unchanged. The event accessors below write those same fields. So a notification reaches exactly
 * the handlers stored in its own field when FireEvent reads it. Every add and remove uses a
 * compare-and-swap loop rather than a lock, so subscriptions made from different threads at the
 * same moment are all kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

using torneTec;

using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.MeasurementModuleConfig;
using torneTec.PlatformBase;
using torneTec.PlatformBase.Dynamic;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformObjects.UITypeEditors;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.InterfaceDefinitions.DeviceInterfaces.CanBasedDAQ;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.InterfaceDefinitions.PlatformManagementLib;

namespace torneTec.PlatformObjects
{
    /// <remarks>
    /// This object is referenced from the code of an inherited device extension.
    /// Inherited device extension code should only make a reference to this object and never change 
    /// anything on the object directly.
    /// </remarks>
    public partial class CSMPlatform //PRQA S 3306
    {
        #region IConnectionDeviceEvents Members

        #region event fires
        /// <summary>
        /// fires event PlatformConnected after Base event received in IConnectionEvents.
        /// </summary>
        public int OnPlatformConnected()
        {
            // FireEvent gets whatever the field holds at this moment. That is null if nobody ever
            // subscribed, or if the last handler was removed, since Delegate.Remove yields null
            // then.
            return FireEvent(m_platformConnected);
        }

        /// <summary>
        /// Each fire method is paired with exactly one backing field. A new event therefore needs a
        /// field, an add/remove pair and a fire method that all name the same field.
        /// </summary>
        public int OnPlatformDisconnected()
        {
            return FireEvent(m_platformDisconnected);
        }

		public int OnPlatformPlugged()
		{
			// Plugged and unplugged use separate fields. A handler added only to PlatformPlugged
			// is not passed to FireEvent by OnPlatformUnplugged.
			return FireEvent(m_platformPlugged);
		}

		public int OnPlatformUnplugged()
		{
			return FireEvent(m_platformUnplugged);
		}

		#endregion event fires
		#endregion IConnectionDeviceEvents Members

        #region IMeasurementDeviceEvents Members

        #region callbacks implementation
        /// <summary>
        /// Event receiver.
        /// </summary>
        public int OnPlatformMeasurementDataLost()
        {
            // This method adds no status of its own. Whatever int FireEvent returns goes straight
            // back to the caller.
            return FireEvent(m_platformMeasurementDataLost);
        }
        /// <summary>
        /// Event receiver.
        /// </summary>
        public int OnPlatformMeasurementStarted()
        {
            return FireEvent(m_platformMeasurementStarted);
        }
        /// <summary>
        /// Event receiver.
        /// </summary>        
        public int OnPlatformMeasurementStarting()
        {
            // Starting and Started are distinct fields. Subscribing to PlatformMeasurementStarted
            // does not make a handler part of what OnPlatformMeasurementStarting passes on.
            return FireEvent(m_platformMeasurementStarting);
        }
        /// <summary>
        /// Event receiver.
        /// </summary>
        public int OnPlatformMeasurementStartingFailed()
        {
            return FireEvent(m_platformMeasurementStartingFailed);
        }
        /// <summary>
        /// Event receiver.
        /// </summary>
        public int OnPlatformMeasurementStopped()
        {
            // The stop notification reads m_platformMeasurementStopped, the field that the
            // PlatformMeasurementStopped accessors below maintain.
            return FireEvent(m_platformMeasurementStopped);
        }
        #endregion callbacks implementation
        #endregion IMeasurementDeviceEvents Members

        #region events

		/// <summary>
		/// The custom accessors replace a field-like event so that the backing field is updated
		/// with Interlocked.CompareExchange instead of a lock.
		/// </summary>
		public event EventHandler<EventArgs> PlatformConnected
		{
			add
			{
				// This first read is overwritten at the top of the loop before it is used.
				EventHandler<EventArgs> priorHandler = m_platformConnected;
				EventHandler<EventArgs> newHandler = null;
				// CompareExchange stores newHandler only if the field still equals priorHandler,
				// and it returns the value it found. A different result means another thread
				// changed the list in between, so the loop rebuilds. For example, thread A reads
				// null, then thread B stores h1, then A's exchange returns h1. A loops again and
				// stores Combine(h1, hA), so B's handler is kept.
				do
				{
					// The field is re-read on every pass, so a retry always builds on the newest
					// list.
					priorHandler = m_platformConnected;
					// Delegates are immutable, so Combine returns a new multicast delegate with
					// value appended. Combine(null, value) is value itself, and Combine(prior,
					// null) is prior. Adding the same handler twice gives two entries, so it is
					// invoked twice per notification.
					newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformConnected, newHandler, priorHandler));
			}

			remove
			{
				EventHandler<EventArgs> priorHandler = m_platformConnected;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformConnected;
					// Delegate.Remove drops the last occurrence of value. If value is not
					// subscribed it returns priorHandler unchanged, so the exchange succeeds on
					// the first pass and the field keeps its value. Removing the only handler
					// leaves null.
					newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformConnected, newHandler, priorHandler));
			}
		}

		/// <summary>
		/// This is the same compare-and-swap pattern as PlatformConnected, applied to
		/// m_platformDisconnected. The retry loop ends only once the field was not changed between
		/// the read and the exchange.
		/// </summary>
		public event EventHandler<EventArgs> PlatformDisconnected
		{
			add
			{
				EventHandler<EventArgs> priorHandler = m_platformDisconnected;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformDisconnected;
					newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformDisconnected, newHandler, priorHandler));
			}

			remove
			{
				EventHandler<EventArgs> priorHandler = m_platformDisconnected;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformDisconnected;
					// If a handler was added twice, one removal takes out only the later copy. The
					// handler still runs once per disconnect notification.
					newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformDisconnected, newHandler, priorHandler));
			}
		}

		public event EventHandler<EventArgs> PlatformPlugged
		{
			add
			{
				EventHandler<EventArgs> priorHandler = m_platformPlugged;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformPlugged;
					// When two threads add handlers to PlatformPlugged at once, each thread's
					// exchange succeeds only against the list it read. The final field holds both
					// handlers in the order of the successful exchanges.
					newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformPlugged, newHandler, priorHandler));
			}

			remove
			{
				EventHandler<EventArgs> priorHandler = m_platformPlugged;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformPlugged;
					newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformPlugged, newHandler, priorHandler));
			}
		}

		public event EventHandler<EventArgs> PlatformUnplugged
		{
			add
			{
				EventHandler<EventArgs> priorHandler = m_platformUnplugged;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformUnplugged;
					newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformUnplugged, newHandler, priorHandler));
			}

			// Removing while another thread adds leads to a retry. The removal then applies to the
			// combined list, so the added handler survives.
			remove
			{
				EventHandler<EventArgs> priorHandler = m_platformUnplugged;
				EventHandler<EventArgs> newHandler = null;
				do
				{
					priorHandler = m_platformUnplugged;
					newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
				} while (priorHandler != Interlocked.CompareExchange(ref m_platformUnplugged, newHandler, priorHandler));
			}
		}
		
		/// <summary>
		/// The measurement events repeat the connection pattern. Only the wrapping of the
		/// CompareExchange call differs.
		/// </summary>
		public event EventHandler<EventArgs> PlatformMeasurementDataLost
        {
            add
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementDataLost;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementDataLost;
                    newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementDataLost, newHandler, priorHandler));
            }

            // Unsubscribing from PlatformMeasurementDataLost affects only later reads of the
            // field. A FireEvent call that has already read the old delegate still has the removed
            // handler in what it received.
            remove
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementDataLost;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementDataLost;
                    newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementDataLost, newHandler, priorHandler));
            }
        }

        public event EventHandler<EventArgs> PlatformMeasurementStarted
        {
            add
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStarted;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStarted;
                    // m_platformMeasurementStarted gets its handlers only through this accessor
                    // within this class. OnPlatformMeasurementStarted reads the field those
                    // handlers are stored in.
                    newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStarted, newHandler, priorHandler));
            }

            remove
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStarted;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStarted;
                    newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStarted, newHandler, priorHandler));
            }
        }

        public event EventHandler<EventArgs> PlatformMeasurementStarting
        {
            add
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStarting;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStarting;
                    // Each pass performs one Combine and one exchange. Under contention the loop
                    // simply repeats until no other writer intervenes.
                    newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStarting, newHandler, priorHandler));
            }

            remove
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStarting;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStarting;
                    newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStarting, newHandler, priorHandler));
            }
        }

        public event EventHandler<EventArgs> PlatformMeasurementStartingFailed
        {
            add
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStartingFailed;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStartingFailed;
                    // Passing a null handler leaves the list as it was, because Combine(prior,
                    // null) returns prior.
                    newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStartingFailed, newHandler, priorHandler));
            }

            remove
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStartingFailed;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStartingFailed;
                    newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStartingFailed, newHandler, priorHandler));
            }
        }

        public event EventHandler<EventArgs> PlatformMeasurementStopped
        {
            add
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStopped;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStopped;
                    newHandler = (EventHandler<EventArgs>)Delegate.Combine(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStopped, newHandler, priorHandler));
            }

            remove
            {
                EventHandler<EventArgs> priorHandler = m_platformMeasurementStopped;
                EventHandler<EventArgs> newHandler = null;
                do
                {
                    priorHandler = m_platformMeasurementStopped;
                    // Delegate.Remove(null, value) returns null. Unsubscribing from an event with
                    // no handlers therefore keeps the field null and exits on the first pass.
                    newHandler = (EventHandler<EventArgs>)Delegate.Remove(priorHandler, value);
                } while (priorHandler != Interlocked.CompareExchange(
                                              ref m_platformMeasurementStopped, newHandler, priorHandler));
            }
        }
        #endregion events
    }
}
#pragma warning restore
