/*
 * Implements the operators of the expression evaluator as TOperateur subclasses. Each constructor
 * sets the priority FPriorite and copies an identifying byte sequence into FValeur.Data. The
 * priorities are: OU and ET 1, NON 2, comparisons 3, multiplication and division 5, exponentiation
 * 6. Execute takes its operands from the TParseurPile and writes one result back to it.
 * Two-operand operators read the right operand first and the left operand second. Arithmetic
 * operators pass on the sentinel -9.999999e+06 when either operand carries it, while numeric
 * comparisons turn such an operand into false.
 */
namespace uLegacyParser {
	internal class TOperateurMultiplication : TOperateur {
		public TOperateurMultiplication() {
			FPriorite = 5;
			System.Array.Copy(new byte[]{1, 42}, FValeur.Data, 2);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			double resultat;
			// Either operand equal to the sentinel makes the product the sentinel, so 2 * sentinel
			// gives the sentinel rather than about -2e7.
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				resultat = -9.999999e+06;
			} else {
				resultat = gauche * droite;
			}
			ParseurPile.OperandeDouble = resultat;
		}
	}
	internal class TOperateurDivisionReelle : TOperateur {
		public TOperateurDivisionReelle() {
			FPriorite = 5;
			System.Array.Copy(new byte[]{1, 47}, FValeur.Data, 2);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double diviseur = ParseurPile.OperandeDouble;
			double dividende = ParseurPile.OperandeDouble;
			double resultat;
			// A zero divisor is folded into the same sentinel as an invalid operand, so 5 / 0
			// yields -9.999999e+06 instead of the infinity that double division would give.
			if (diviseur == 0f || diviseur == -9.999999e+06f || dividende == -9.999999e+06f) {
				resultat = -9.999999e+06;
			} else {
				resultat = dividende / diviseur;
			}
			ParseurPile.OperandeDouble = resultat;
		}
	}
	internal class TOperateurEgaleCode : TOperateur {
		public TOperateurEgaleCode() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{1, 61}, FValeur.Data, 2);
		}
		public override void Execute(TParseurPile ParseurPile) {
			int numeroChoix;
			// Unlike the other comparisons, this one reads a string value and then a variable
			// name, not two numbers; the value comes first because it is the right-hand side.
			string valeur = ParseurPile.OperandeString;
			string code, numero;
			IQuestionnaireVariable question;
			string nomVariable = ParseurPile.GetOperandeVariableName();
			// $L is handled before any questionnaire lookup: it compares the respondent's language
			// with the value, ignoring case.
			if (nomVariable == "$L") {
				ParseurPile.OperandeBooleen = ParseurPile.LeRepondant.GetLanguage().ToUpper() == valeur.ToUpper();
			} else {
				question = ParseurPile.fQuestionnaire.GetVariable(nomVariable);
				// An unknown variable name makes the test false rather than raising.
				if (question == null) {
					ParseurPile.OperandeBooleen = false;
				} else {
					// A value of the form #n names a choice by position: #3 selects
					// GetChoiceCode(2), and #0 maps to the code WR. Any other value is used as the
					// code itself.
					if (!string.IsNullOrEmpty(valeur) && valeur[0] == '#') {
						numero = valeur.Substring(1);
						numeroChoix = Borland.Vcl.Units.SysUtils.StrToInt(numero);
						if (numeroChoix == 0) {
							code = "WR";
						} else {
							code = question.GetChoiceCode(numeroChoix - 1);
						}
					} else {
						code = valeur;
					}
					// For looping questions the row is taken from the respondent only when
					// LireLigneCourante is set and the current row is within the row count;
					// otherwise LigneMatrice keeps whatever value the pile already holds.
					// Non-looping questions always use row 1.
					if (question.GetLoopingEnabled()) {
						if (ParseurPile.LireLigneCourante && ParseurPile.LeRepondant.GetCurrentRow(question.GetName()) <= ParseurPile.LeRepondant.GetRowCount(question.GetName())) {
							ParseurPile.LigneMatrice = ParseurPile.LeRepondant.GetCurrentRow(question.GetName());
						}
					} else {
						ParseurPile.LigneMatrice = 1;
					}
					// With a maximum answer count of zero, the answer text at the respondent's
					// current row is compared with the raw value ignoring case, so a #n value is
					// not translated on this branch. Otherwise the derived code is looked up among
					// the answers on LigneMatrice.
					if (question.GetMaxAnswerCount() == 0) {
						ParseurPile.OperandeBooleen = ParseurPile.LeRepondant.GetAnswer(nomVariable, ParseurPile.LeRepondant.GetCurrentRow(nomVariable)).ToUpper() == valeur.ToUpper();
					} else {
						ParseurPile.OperandeBooleen = ParseurPile.LeRepondant.TestCodeIsPartOfAnswer(question.GetName(), ParseurPile.LigneMatrice, code);
					}
				}
			}
		}
	}
	internal class TOperateurEgale : TOperateur {
		public TOperateurEgale() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{2, 61, 61}, FValeur.Data, 3);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			// Any sentinel operand makes the comparison false, so sentinel == sentinel is false
			// too.
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				ParseurPile.OperandeBooleen = false;
			} else {
				ParseurPile.OperandeBooleen = gauche == droite;
			}
		}
	}
	internal class TOperateurInferieur : TOperateur {
		public TOperateurInferieur() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{1, 60}, FValeur.Data, 2);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				ParseurPile.OperandeBooleen = false;
			} else {
				ParseurPile.OperandeBooleen = gauche < droite;
			}
		}
	}
	internal class TOperateurInferieurEgale : TOperateur {
		public TOperateurInferieurEgale() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{2, 60, 61}, FValeur.Data, 3);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			bool resultat;
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				resultat = false;
			} else {
				resultat = gauche <= droite;
			}
			ParseurPile.OperandeBooleen = resultat;
		}
	}
	internal class TOperateurSuperieur : TOperateur {
		public TOperateurSuperieur() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{1, 62}, FValeur.Data, 2);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			bool resultat;
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				resultat = false;
			} else {
				resultat = gauche > droite;
			}
			ParseurPile.OperandeBooleen = resultat;
		}
	}
	internal class TOperateurSuperieurEgale : TOperateur {
		public TOperateurSuperieurEgale() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{2, 62, 61}, FValeur.Data, 3);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			bool resultat;
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				resultat = false;
			} else {
				resultat = gauche >= droite;
			}
			ParseurPile.OperandeBooleen = resultat;
		}
	}
	internal class TOperateurExponentiation : TOperateur {
		public TOperateurExponentiation() {
			FPriorite = 6;
			System.Array.Copy(new byte[]{2, 42, 42}, FValeur.Data, 3);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			double resultat;
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				resultat = -9.999999e+06;
			} else {
				// Power is reached only when neither operand is the sentinel; for example, 2 ** 3
				// gives 8.
				resultat = Borland.Vcl.Units.Math.Power(gauche, droite);
			}
			ParseurPile.OperandeDouble = resultat;
		}
	}
	internal class TOperateurDifferent : TOperateur {
		public TOperateurDifferent() {
			FPriorite = 3;
			System.Array.Copy(new byte[]{2, 60, 62}, FValeur.Data, 3);
		}
		public override void Execute(TParseurPile ParseurPile) {
			double gauche;
			double droite = ParseurPile.OperandeDouble;
			gauche = ParseurPile.OperandeDouble;
			bool resultat;
			// A sentinel operand makes <> false as well, so in that case it is not the negation of
			// ==.
			if (gauche == -9.999999e+06f || droite == -9.999999e+06f) {
				resultat = false;
			} else {
				resultat = !(gauche == droite);
			}
			ParseurPile.OperandeBooleen = resultat;
		}
	}
	internal class TOperateurOU : TOperateur {
		public TOperateurOU() {
			FPriorite = 1;
			System.Array.Copy(new byte[]{2, 79, 85}, FValeur.Data, 3);
		}
		/// <summary>
		/// Both operands are read before they are combined with a non-short-circuit |, so both are
		/// taken whatever the left value is.
		/// </summary>
		public override void Execute(TParseurPile ParseurPile) {
			bool gauche;
			bool droite = ParseurPile.OperandeBooleen;
			gauche = ParseurPile.OperandeBooleen;
			ParseurPile.OperandeBooleen = gauche | droite;
		}
	}
	internal class TOperateurET : TOperateur {
		public TOperateurET() {
			FPriorite = 1;
			System.Array.Copy(new byte[]{2, 69, 84}, FValeur.Data, 3);
		}
		/// <summary>
		/// Like OU, ET reads both operands and combines them with a non-short-circuit &amp;.
		/// </summary>
		public override void Execute(TParseurPile ParseurPile) {
			bool gauche;
			bool droite = ParseurPile.OperandeBooleen;
			gauche = ParseurPile.OperandeBooleen;
			ParseurPile.OperandeBooleen = gauche & droite;
		}
	}
	internal class TOperateurNON : TOperateur {
		public TOperateurNON() {
			FPriorite = 2;
			System.Array.Copy(new byte[]{3, 78, 79, 78}, FValeur.Data, 4);
		}
		/// <summary>
		/// The only unary operator: it reads a single boolean operand and writes its negation.
		/// </summary>
		public override void Execute(TParseurPile ParseurPile) {
			bool valeur = ParseurPile.OperandeBooleen;
			ParseurPile.OperandeBooleen = !valeur;
		}
	}
}
