/*
 * Registers modules by name as they are constructed, then starts them in two passes: Load calls
 * Initialize on every registered module, then Launch on every one, ignoring both results.
 */
using System.Collections.Generic;
using UnityEngine;
using IxrilorCustom;
using monster;

public abstract class IModule
{
    public string _name;

    public abstract bool Initialize();

    public abstract bool Launch();

    public abstract void Destroy();

    /// <summary>
    /// The base constructor adds the module before the derived constructor body runs, so _name must
    /// already be set, for example by a field initializer. A null name, or one already registered,
    /// makes Dictionary.Add throw.
    /// </summary>
    public IModule()
    {
        ModuleManager.GetInstance().AddModule(this);
    }
}

public class ModuleManager : Singleton<ModuleManager>
{
    private Dictionary<string, IModule> m_Module = new Dictionary<string, IModule>();

    public ModuleManager()
    {
    }

    public IModule GetModule(string name)
    {
        // An unregistered name throws KeyNotFoundException.
        return m_Module[name];
    }

    public void AddModule(IModule module)
    {
        m_Module.Add(module._name, module);
    }

    public void Load()
    {
        foreach (var module in m_Module)
        {
            if (!module.Value.Initialize())
            {

            }
        }

        foreach (var module in m_Module)
        {
            if (!module.Value.Launch())
            {

            }
        }
    }
}
