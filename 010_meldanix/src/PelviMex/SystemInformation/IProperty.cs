using System.Collections.Generic;
using System;
using PelviMex;
using PelviMex.SystemInformation;
using asapi;
using meldanix.controllers;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.models.sysinfo;
using System.Drawing;

namespace PelviMex.SystemInformation
{
    /// <summary>
    /// One property of a device.
    /// </summary>
    public interface IProperty
    {
        IValue Value { get; }
        IEnumerable<IProperty> ChildProperties { get; }
        string Description { get; }
        string Id { get; }
        string Label { get; }
    }
}
