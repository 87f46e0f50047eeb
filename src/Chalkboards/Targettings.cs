using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SeltaVel.Common.ChalkBoards
{
    
    /// <summary>
    /// The target things - scrapes targetting methods from the type of the object
    /// given to the get target.
    /// </summary>
    public class Targettings
    {
        
        /// <summary>
        /// The packs of the targettings - i.e. many targets of a given type, while
        /// each type has one pack of targets. 
        /// </summary>
        private static Dictionary<Type, TargetPack> _packs = new Dictionary<Type, TargetPack>();

        /// <summary>
        /// Static get of targets from an object. Gets the targets not from the object
        /// itself, but its type, and returns the target pack.
        /// </summary>
        /// <param name="obj">The object to get targets of.</param>
        /// <returns>The target pack.</returns>
        public static TargetPack GetTargets(object obj)
        {
            // Packs are cached per runtime type, so targets are scanned once per subclass and
            // changes later are not seen.
            var type = obj.GetType();
            if (_packs.TryGetValue(type, out var target)) return target;
            target = new TargetPack();
            // Only public methods are scanned, including inherited ones such as Null.
            var methods = type.GetMethods(); 
            foreach (var method in methods)
            {
                var attribute = method.GetCustomAttribute<LocalTargetScrapedAttribute>();
                if(attribute != null)
                    target.Add(method, attribute);
            }
            _packs[type] = target;
            return target;
        }
    }

    /// <summary>
    /// A target - defines a method info and its associated scraped attribute.
    /// </summary>
    public class Target
    {
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="attribute"></param>
        public Target(MethodInfo info, LocalTargetScrapedAttribute attribute)
        {
            Info = info;
            Attribute = attribute;
        }
        
        /// <summary>
        /// The method info.
        /// </summary>
        public MethodInfo Info { get; }

        
        /// <summary>
        /// The attribute.
        /// </summary>
        public LocalTargetScrapedAttribute Attribute { get; }
    }

    /// <summary>
    /// A target pack - contains many methods and their associated scraped attributes.
    /// </summary>
    public class TargetPack
    {
        
        /// <summary>
        /// A dictionary of the methods, as targets, accessible by the attribute's
        /// index. 
        /// </summary>
        private Dictionary<int, Target> _methods = new Dictionary<int, Target>();

        /// <summary>
        /// Adds a method and its attribute as a target, keyed by the attribute's index.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="attribute"></param>
        public void Add(MethodInfo info, LocalTargetScrapedAttribute attribute)
        {
            var target = new Target(info, attribute);
            // The uint index is cast to int for the key; a duplicate index keeps the last method
            // scanned.
            _methods[(int) attribute.Index] = target;
        }

        /// <summary>
        /// Gets a target from an index in this pack.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool GetTarget(int i, out Target target)
        {
            return _methods.TryGetValue(i, out target);
        }
        
        /// <summary>
        /// Converts all of this pack's targets to a list.
        /// </summary>
        public List<Target> All()
        {
            // Dictionary value order is not guaranteed to follow the index, so callers wanting
            // drop-down order should sort by Index.
            return _methods.Values.ToList();
        }
    }
}
