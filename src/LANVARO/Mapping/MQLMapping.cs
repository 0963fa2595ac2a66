/*
 * Registry of MQL operators. RegisterOperator creates one instance of the operator type together
 * with a configuration entry, and returns that entry so that AddType calls can be chained onto it.
 * GetOperator finds the instance by name. GetConfiguration projects each entry into an MQLOperator
 * that carries no instance. Each projected operator shares its Types list with its entry.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    using CALRIBEX.LANVARO.Model;
    using CALRIBEX.LANVARO.MQL;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class MQLOperatorConfiguration
    {
        private List<String> _types = new List<String>();

        public String Name { get; set; }

        public String Label { get; set; }


        public IEnumerable<String> Types
        {
            get
            {
                return _types;
            }
        }

        public Boolean Restricted { get; set; }

        public IMQLOperator Operator { get; set; }

        public MQLOperatorConfiguration AddType<T>()
        {
            // The key is the lowercased simple type name, so Int32 becomes "int32". Any type that
            // ReflectionHelper.Inherits<IEntity> accepts becomes "entity" instead. The duplicate
            // check means two entity types add "entity" only once.
            String type = typeof(T).Name.ToLower();
            if (ReflectionHelper.Inherits<IEntity>(typeof(T)))
            {
                type = "entity";
            }

            if (!_types.Contains(type))
            {
                _types.Add(type);
            }

            return this;
        }
    }

    public class MQLOperator
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public IEnumerable<String> Types { get; set; }

        public Boolean Restricted { get; set; }
    }

    public class MQLMapping
    {
        List<MQLOperatorConfiguration> _operators = new List<MQLOperatorConfiguration>();

        public IEnumerable<MQLOperator> GetConfiguration()
        {
            List<MQLOperator> result = new List<MQLOperator>();

            foreach(MQLOperatorConfiguration config in _operators)
            {
                MQLOperator op = new MQLOperator();
                op.Name = config.Name;
                op.Label = config.Label;
                // This assigns the configuration's own list, not a copy, so later AddType calls
                // also show up in MQLOperator objects already returned.
                op.Types = config.Types;
                op.Restricted = config.Restricted;

                result.Add(op);
            }
            return result;
        }

        public IMQLOperator GetOperator(String name)
        {
            // Matching ignores case. If two entries share a name, the first one registered wins.
            // An unknown name returns null.
            return _operators
                .Where(i => String.Equals(i.Name, name, StringComparison.InvariantCultureIgnoreCase))
                .Select(i => i.Operator)
                .FirstOrDefault()
                ;
        }

        public MQLOperatorConfiguration RegisterOperator<TOperator>(String name, String label)
            where TOperator : IMQLOperator
        {
            MQLOperatorConfiguration op = new MQLOperatorConfiguration();
            // New operators start as restricted; callers can clear this on the returned
            // configuration.
            op.Restricted = true;
            op.Name = name;
            op.Label = label;
            // CreateInstance<T> needs a public parameterless constructor. The single instance made
            // here is handed out by every GetOperator call for this name.
            op.Operator = Activator.CreateInstance<TOperator>();
            _operators.Add(op);

            return op;
        }
    }
}
