/*
 * Models an ordered list of choices and its variables, kept in sync in both directions with the
 * questionnaire version that owns it. The Version and QuestionnaireVersionId setters detach the
 * owning version when it no longer matches. Assigning QuestionnaireVersion copies its Id and
 * Version back into those keys and registers the list in the version's ChoiceLists. The Choices
 * and Variables collections set each item's ChoiceList as items are added or removed. Deep copies
 * use the same three steps as the other entities: scalar copy, child mapping, then reference
 * replacement.
 */
using System;
using Evsano.API.SAT;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Evsano.API;
using System.Linq;
using Evsano.API.Entities;
using System.Collections;
using System.Text.RegularExpressions;
using Evsano.Model;
using Newtonsoft.Json;

using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;

namespace Torrira.SAT.DAL.Entities
{
	[DataContract]
	public class ChoiceList : IChoiceList
	{
		/// <summary>
		/// These private fields are serialized through DataMember; the questionnaire version object
		/// and the variables collection are not.
		/// </summary>
		[DataMember] private int _version;
		/// <summary>
		/// Defaults to 2 until it is set.
		/// </summary>
		[DataMember] private int _maxChoicesCodeLength = 2;

		[DataMember] private int? _questionnaireVersionId;
		[DataMember] private ICollection<Choice> _choices;
		private object sync = new object();
		private QuestionnaireVersion _questionnaireVersion;
		private ICollection<Variable> _variables;
		[DataMember] public virtual int Id { get; set; }

		public virtual int Version
		{
			get
			{
				return _version;
			}
			set
			{
				try
				{
					// While _settingFK is true, FixupQuestionnaireVersion will not null out
					// QuestionnaireVersionId; the finally block resets the flag even if the fixup
					// throws.
					_settingFK = true;
					if (_version != value)
					{
						// Example: the list is linked to a version whose Version is 3, and the
						// value 4 is assigned; the link is cleared and the list is removed from
						// that version's ChoiceLists, while the Id key is kept because skipKeys is
						// true.
						if (QuestionnaireVersion != null && QuestionnaireVersion.Version != value)
						{
							var previousValue = _questionnaireVersion;
							_questionnaireVersion = null;
							FixupQuestionnaireVersion(previousValue, true);
						}
						_version = value;
					}
				}
				finally
				{
					_settingFK = false;
				}
			}
		}

		public virtual int MaxChoicesCodeLength
		{
			get
			{
				return _maxChoicesCodeLength;
			}
			set
			{
				_maxChoicesCodeLength = value;
			}
		}

		public virtual int? QuestionnaireVersionId
		{
			get
			{
				return _questionnaireVersionId;
			}
			set
			{
				try
				{
					_settingFK = true;
					if (_questionnaireVersionId != value)
					{
						// As in the Version setter, a linked version whose Id differs from the new
						// key is detached without touching the keys.
						if (QuestionnaireVersion != null && QuestionnaireVersion.Id != value)
						{
							var previousValue = _questionnaireVersion;
							_questionnaireVersion = null;
							FixupQuestionnaireVersion(previousValue, true);
						}
						_questionnaireVersionId = value;
					}
				}
				finally
				{
					_settingFK = false;
				}
			}
		}
		[DataMember] public virtual string CompiledJSON { get; set; }


		IEnumerable<IChoice> IChoiceList.Choices
		{
			get
			{
				return Choices;
			}
			set
			{
				// The cast throws if the assigned sequence is not an ICollection<Choice>.
				Choices = (ICollection<Choice>)value;
			}
		}

		public virtual ICollection<Choice> Choices
		{
			get
			{
				// Created lazily as a FixupCollection, so the first read returns a list already
				// wired to FixupChoices.
				if (_choices == null)
				{
					var newCollection = new FixupCollection<Choice>();
					newCollection.CollectionChanged += FixupChoices;
					_choices = newCollection;
				}
				return _choices;
			}
			set
			{
				if (!ReferenceEquals(_choices, value))
				{
					// The handler moves from the old collection to the new one. A collection that
					// is not a FixupCollection gets no handler, so its items do not have
					// ChoiceList set automatically.
					var previousValue = _choices as FixupCollection<Choice>;
					if (previousValue != null)
					{
						previousValue.CollectionChanged -= FixupChoices;
					}
					_choices = value;
					var newValue = value as FixupCollection<Choice>;
					if (newValue != null)
					{
						newValue.CollectionChanged += FixupChoices;
					}
				}
			}

		}

		public virtual QuestionnaireVersion QuestionnaireVersion
		{
			get
			{
				return _questionnaireVersion;
			}
			set
			{
				if (!ReferenceEquals(_questionnaireVersion, value))
				{
					var previousValue = _questionnaireVersion;
					_questionnaireVersion = value;
					FixupQuestionnaireVersion(previousValue);
				}
			}
		}

		IQuestionnaireVersion IChoiceList.QuestionnaireVersion
		{
			get
			{
				return QuestionnaireVersion;
			}
			set
			{
				QuestionnaireVersion = (QuestionnaireVersion)value;
			}
		}

		IEnumerable<IVariable> IChoiceList.Variables
		{
			get
			{
				return Variables;
			}

			set
			{
				Variables = (ICollection<Variable>)value;
			}
		}

		public virtual ICollection<Variable> Variables
		{
			get
			{
				if (_variables == null)
				{
					// Same lazy creation and handler wiring as Choices, using FixupVariables.
					var newCollection = new FixupCollection<Variable>();
					newCollection.CollectionChanged += FixupVariables;
					_variables = newCollection;
				}
				return _variables;
			}
			set
			{
				if (!ReferenceEquals(_variables, value))
				{
					var previousValue = _variables as FixupCollection<Variable>;
					if (previousValue != null)
					{
						previousValue.CollectionChanged -= FixupVariables;
					}
					_variables = value;
					var newValue = value as FixupCollection<Variable>;
					if (newValue != null)
					{
						newValue.CollectionChanged += FixupVariables;
					}
				}
			}
		}

		private bool _settingFK = false;

		private void FixupQuestionnaireVersion(QuestionnaireVersion previousValue, bool skipKeys = false)
		{
			// Removes the list from the version it leaves, then adds it to the new version's
			// ChoiceLists only if it is not already there, which avoids duplicates.
			if (previousValue != null && previousValue.ChoiceLists.Contains(this))
			{
				previousValue.ChoiceLists.Remove(this);
			}

			if (QuestionnaireVersion != null)
			{
				if (!QuestionnaireVersion.ChoiceLists.Contains(this))
				{
					QuestionnaireVersion.ChoiceLists.Add(this);
				}
				// These assignments leave the link in place because the keys now equal the
				// version's own values, so the setters' mismatch checks do not fire.
				if (QuestionnaireVersionId != QuestionnaireVersion.Id)
				{
					QuestionnaireVersionId = QuestionnaireVersion.Id;
				}
				if (Version != QuestionnaireVersion.Version)
				{
					Version = QuestionnaireVersion.Version;
				}
			}
			else if (!_settingFK && !skipKeys)
			{
				// QuestionnaireVersionId is cleared only when the version is set to null directly,
				// not during a key setter or a skipKeys call.
				QuestionnaireVersionId = null;
			}
		}

		private void FixupChoices(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (Choice item in e.NewItems)
				{
					item.ChoiceList = this;
				}
			}

			if (e.OldItems != null)
			{
				foreach (Choice item in e.OldItems)
				{
					// A removed item is detached only if it still points at this list, so an item
					// already moved to another list keeps that link.
					if (ReferenceEquals(item.ChoiceList, this))
					{
						item.ChoiceList = null;
					}
				}
			}
		}

		private void FixupVariables(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (Variable item in e.NewItems)
				{
					item.ChoiceList = this;
				}
			}

			if (e.OldItems != null)
			{
				foreach (Variable item in e.OldItems)
				{
					if (ReferenceEquals(item.ChoiceList, this))
					{
						item.ChoiceList = null;
					}
				}
			}
		}

		public virtual IEntity CreateCopy()
		{
			return CreateCopy(null);
		}

		/// <summary>
		/// Copies only scalars and keys; choices, variables and the version object are linked later
		/// by ReplaceReferences.
		/// </summary>
		public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
		{
			var copy = unitOfWork == null ? new ChoiceList() : unitOfWork.CreateObject<ChoiceList>();

			copy.Version = Version;
			copy.MaxChoicesCodeLength = MaxChoicesCodeLength;
			copy.QuestionnaireVersionId = QuestionnaireVersionId;
			copy.CompiledJSON = CompiledJSON;

			return copy;
		}

		public virtual IEntity CreateDeepCopy()
		{
			return CreateDeepCopy(null);
		}

		public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
		{
			return CreateDeepCopy(unitOfWork, out _);
		}

		public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
		{
			IDictionary<IEntity, IEntity> result = new Dictionary<IEntity, IEntity>();
			var copy = (ChoiceList)CreateCopy(unitOfWork);
			result.Add(this, copy);
			GenerateChildMapping(unitOfWork, result);
			copy.ReplaceReferences(this, result);
			outMapping = result;
			return copy;
		}

		public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{
			foreach (var choice in Choices.ToArray())
			{
				// Already mapped originals and existing copies are skipped, so each child is
				// copied once even when it is reachable by several paths.
				if (!mapping.ContainsKey(choice) && !mapping.Values.Contains(choice))
				{
					mapping.Add(choice, choice.CreateCopy(unitOfWork));
					choice.GenerateChildMapping(unitOfWork, mapping);
				}
			}
			foreach (var variable in Variables.ToArray())
			{
				if (!mapping.ContainsKey(variable) && !mapping.Values.Contains(variable))
				{
					mapping.Add(variable, variable.CreateCopy(unitOfWork));
					variable.GenerateChildMapping(unitOfWork, mapping);
				}
			}

			CustomizeChildMapping(unitOfWork, mapping);
		}

		public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			ReplaceReferences(source, mapping, new HashSet<IEntity>());
		}

		public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			replacedEntities.Add(this);

			ReplaceMappedReferences(source, mapping, replacedEntities);

			ResetUnmappedReferences(source, mapping);
		}

		private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
		{
			if (((ChoiceList)source).QuestionnaireVersion != null && mapping.TryGetValue(((ChoiceList)source).QuestionnaireVersion, out IEntity target))
			{
				QuestionnaireVersion = (QuestionnaireVersion)target;
				if (replacedEntities.Contains(target) == false)
					((QuestionnaireVersion)target).ReplaceReferences(((ChoiceList)source).QuestionnaireVersion, mapping, replacedEntities);
			}
			// Each mapped choice copy is added to this copy's Choices, which through FixupChoices
			// sets its ChoiceList to this copy. Unmapped choices are not carried over.
			foreach (var choice in ((ChoiceList)source).Choices.ToArray())
			{
				if (choice != null && mapping.TryGetValue(choice, out target))
				{
					Choices.Add((Choice)target);
					if (replacedEntities.Contains(target) == false)
						((Choice)target).ReplaceReferences(choice, mapping, replacedEntities);
				}
			}
			foreach (var variable in ((ChoiceList)source).Variables.ToArray())
			{
				if (variable != null && mapping.TryGetValue(variable, out target))
				{
					Variables.Add((Variable)target);
					if (replacedEntities.Contains(target) == false)
						((Variable)target).ReplaceReferences(variable, mapping, replacedEntities);
				}
			}
		}

		private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
		{
			// An unmapped or null source version is shared as-is, and assigning it registers the
			// copy in that version's ChoiceLists.
			if (((ChoiceList)source).QuestionnaireVersion == null || !mapping.ContainsKey(((ChoiceList)source).QuestionnaireVersion))
			{
				QuestionnaireVersion = ((ChoiceList)source).QuestionnaireVersion;
			}
		}

		public override int GetHashCode()
		{
			return this.Id;
		}

		public IChoice AddChoice(string _value)
		{
			// Count()+1 appends at the end; no existing choice has that position, so none is
			// shifted.
			return AddChoice(_value, Choices.Count() + 1);
		}

		public IChoice AddChoice(string _value, int _position)
		{
			string choiceValue = null;
			if (_value != null)
				choiceValue = Regex.Replace(_value, @"[^a-zA-Z0-9_.-]", string.Empty);

			var choice = new Choice();
			choice.Value = choiceValue;
			choice.Available = true;
			choice.Visible = true;
			choice.Position = _position;

			//Updating position for all other choices
			foreach (var loopChoice in Choices)
			{
				// Example: with choices at positions 1, 2 and 3, inserting at 2 moves the old 2
				// and 3 to 3 and 4, and the new choice takes position 2.
				if (loopChoice.Position >= _position)
					loopChoice.Position++;
			}

			this.Choices.Add(choice);

			return choice as IChoice;
		}

		public void AddChoice(IChoice _choice)
		{
			// A value that is not a Choice is ignored without an error.
			if (_choice is Choice)
				this.Choices.Add(_choice as Choice);
		}

		public IChoice GetById(int _id)
		{
			// SingleOrDefault throws InvalidOperationException if two choices share the Id; if
			// none matches, ItemNotFoundException is thrown instead of returning null.
			Choice ch = this.Choices.SingleOrDefault((Choice _c) => { return _c.Id == _id; });
			if (ch == null)
				throw new Evsano.API.Exceptions.ItemNotFoundException(_id, "");
			else
				return ch;
		}

		public IChoice GetByValue(string _choiceValue)
		{
			// Returns the first match in collection order, or null if there is none.
			return Choices.FirstOrDefault(c => c.Value == _choiceValue);
		}

		public IChoice GetByIndex(int index)
		{
			// The index follows the collection's enumeration order, not Position. An out-of-range
			// index throws ArgumentOutOfRangeException.
			return Choices.ElementAt(index);
		}

		ArrayList codes;
		public ArrayList GetCodes()
		{
			// Double-checked locking on sync builds the list once. Later calls return that
			// read-only snapshot of choice values, taken at the first call.
			if (this.codes == null)
			{
				lock (this.sync)
				{
					if (this.codes == null)
					{
						this.codes = ArrayList.ReadOnly(new ArrayList(Choices.Select(choice => choice.Value).ToArray()));
					}
				}
			}
			return this.codes;
		}

		/// <summary>
		/// Hook for subclasses to add extra mappings after the children are mapped; here it does
		/// nothing.
		/// </summary>
		protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
		{

		}



	}
}
