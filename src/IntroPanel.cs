/*
 * Shows story messages in a panel opened through UserInterface.goToPanel: a garage message chosen
 * by the normalized current level, and per-level messages shown one after another. GameHud calls
 * showLevelText(true) when a level starts and showLevelText(false) when a park spot is hit, so the
 * shared index steps through a level's messages in order. Garage calls showGarageText whenever it
 * is enabled. When the level number or the index runs past the text arrays, these calls change
 * nothing and the panel is not opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroPanel : MonoBehaviour
{
	/// <summary>
	/// Receives the heading: the word Garage or the chapter and mission numbers.
	/// </summary>
	public Text titleLabel;

	/// <summary>
	/// Receives the message body.
	/// </summary>
	public Text textLabel;

	/// <summary>
	/// Position of the next message within the current level's array; only showLevelText(true)
	/// resets it.
	/// </summary>
	int index;


	/// <summary>
	/// Indexed directly by DataManager.currentLevelNormal, so only levels below this array's length
	/// get a garage message and later levels show none.
	/// </summary>
	string[] garageText = new string[]{

		"Ah, there's the new recruit they picked up. Welcome to the crew, rookie. Take the keys to my hay burner and let's get to work, there's plenty of dough to be made on the streets.",
		"Time to prove you can be an earner for us, rookie. Take one of these trucks and meet me outside the warehouse, there's a booze shipment we need to deliver to a joint."
	};

	/// <summary>
	/// The outer index is the normalized level and the inner index is the order of messages within
	/// that level; each inner array here holds one or two entries, so a level shows at most two
	/// messages before the index runs out.
	/// </summary>
	string[][] levelText = new string[][]{

		new string[]{"I'll give you an easy one for now, rookie. I need you to pick up a skirt a couple of blocks away. Follow the checkpoints and make sure you don't scratch the car when parking, or I'll fill ya full of daylight!",

			"Good! Now take her to the casino, I'll meet you there and we can talk about the next job."

		},

		new string[]{"That cargo right there is worth your weight in gold, so make sure you don't spill a single drop or my boys will get you clipped before the morning. Now go grab Vito from the restaurant, he'll help you unload the booze.",

			"Good! Now hurry up to the warehouse and clear the goods, the cops might be on our tail. For your sake, I hope you're a better driver than the last guy I hired, he ended up getting wet and sleeping with the fishes."

		},

		new string[]{"Oh Maddon'a mi, someone called the coppers on us after that last job. Get to the safe house as fast as possible, but make sure you avoid roads already covered by the Police!"

		},

		new string[]{

			"Close call yesterday with the coppers, but you've done well kid! Now drive up to Troy Street to pick up Vito, we have some business to attend to.",

			"Alright, the next shipment is in, get to the warehouse and start packing the booze! Vito will mark the address on the map."

		},

		new string[]{

			"There's enough bourbon here to make Mint Julep cocktails for the entire East Coast! I'll want every single drop delivered to our hiding spot for labeling, capiche?",

			"Alright, time to earn your money kid. The crates are ready for our distributors, get them there on time and in one piece!"

		},

		new string[]{

			"These coppers must fancy us plenty, 'cause they're on our tail again. I'm not sure if someone tipped them off about the bourbon, but we'll get to the bottom of it later. Now lose them and get to the safe house!"

		},

		new string[]{

			"I have a lead on the rat that keeps pointing fingers towards us. Meet up one of our contacts downtown as soon as possible.",

			"Got the information? Come meet me for a drink and we'll see who needs to get whacked for us to do some honest business around here."
		},
		new string[]{

			"My button man is on his way to have a friendly chat with our neighborhood rat as we speak. Can you handle another shipment while I check on him?",

			"Good, you got the booze. Time to earn your lettuce kid - take it to our bootlegger friends down on Maple Street, they're expecting you soon, so floor it!"

		},

		new string[]{

			"That business with the rat... it's dealt with. No one will be squeaking anymore, but things will be heating up in the next couple of days. So tread softly around town, there's bound to be plenty of buzzers on the lookout."

		},

		new string[]{

			"Kid... things are looking up, I've got a big thing coming our way. Pick me up and I'll brief ya."

		},

		new string[]{

			"The meeting hideout is not far from here, but there's Police sniffing around town and a lot of roads are blocked. Regardless, we need to be at that meeting on time, you don't keep gentlemen like these waiting!"

		},

		new string[]{

			"Not sure if you realize the importance of what just happened. But you just got introduced as a friend of ours. You're part of the team now, kid. Let's pick up Vito and celebrate!",

			"Vito, you lollygagger, if you'd work as hard as this kid you'd be way up higher in the chain by now! Now take us to my place, I have some fine whiskey set aside for occasions like these!"

		},
		new string[]{

			"Alright, we've had our fun kid, but business is booming and our new associates opened up two gin mills that need to be served. Go pick up the crates first.",

			"Steve Ferrigno's new shop is a couple of blocks away. Steve's not the most patient guy I know, so I'd advise you to step on it."

		},

		new string[]{

			"Some guy named Capone, fresh fish from New York, opened up the second gin mill. Pick up the crates for him.",

			
			"I heard Capone has a temper, so if I were you, I would get there fast and with the booze intact. This guy has been here for a few days and already he has a rep."

		},


		new string[]{

			"Apparently, we're not the only ones to notice Capone's presence in town. He's asked us to join him for dinner, but the damn coppers are swarming the neighborhood like it's Donut Day. Avoid them at all costs!"

		},

		new string[]{

			"Ready to meet Al? Well you can't greet someone who makes such a splash in town with an empty hand. Go pick up some of that fine brandy we have at the mill.",

			"His place is a couple of blocks away, make sure you park perfectly in front of the house to show-off my shiny Breezer. We need to show him we're the bee's knees around here."

		},

		new string[]{

			"Alright kid, the meeting with Capone went smoothly. We even picked up some more business and he wants another delivery to his joint ASAP. Get the cargo, we're in for some serious rubes.",

			"Every crate in this truck is worth around four large. Remember that when driving around, because you're paying for any losses from your own pockets."

		},

		new string[]{

			"The cops are getting restless about our presence in the area and they're cracking down on some of the gin mills in the neighborhood. We need to get to ours fast and hide any evidence or we're screwed!"

		},

		new string[]{

			"We still have a bit of time, the coppers didn't get to us yet. But we're on the clock, so I need you to grab Vito and a couple of other guys.",

			"Now head on to the warehouse, we'll have to move the booze in case someone tipped off those mutts as to where we keep our hooch!"

		},

		new string[]{

			"All right, this is it - this is our entire shipment from Canada so there's a lot of dough on the line. Pick up one of Capone's men, he'll guide us to one of his hideouts.",

			"Alright gentlemen, the address to the hideout is a few blocks away. I'd advise you to hurry up, we have way too much giggle water in the back to be lollygagging around the streets."

		},

		new string[]{

			"Say anything you want about these coppers, they're relentless as a blotto after last call. But you're not a rookie anymore, I expect you to handle them in a hasty manner and get me to Eugene Field in one piece."

		},

		new string[]{

			"Some boys of ours torpedoed one of the North Siders' trucks, full of Canadian whiskey! With everything under the watchful eye of the law, we'll have to inspect the new warehouse before we transport the booze.",

			"Crystal clear, not a copper in sight. Now go meet with our guys so they can hand you the nicked goods."

		},
		new string[]{

			"Ahhh, this is some fine whiskey. And it tastes even better, knowing it's stolen. It's good being a gangster, huh? Make sure the rest of the crates go through our labeling routine ok? *hic*",

			"Oh boy, that was a long ride. I'm a bit spifflicated *hic* and your drivin' ain't helping me keep things together. Step on it though, people are waiting for us to celebrate the loot we got! *hic*"
		},
		new string[]{

			"Uh, I apologize for my ungentlemanly behavior yesterday, I acted like a real rag-a-muffin. But it's time to go celebrate again, with Capone and our new partners in Cicero. As you can expect, the road is splattered red and blue so show me why you're my number one driver!"
		}


	};


	void OnEnable(){
	
		
	}

	public void showGarageText(){

		// For level numbers at or past garageText.Length, the labels are left as they are and the
		// panel is not opened.
		if(DataManager.Instance.currentLevelNormal < garageText.Length){
			titleLabel.text = "Garage";
			textLabel.text = garageText[DataManager.Instance.currentLevelNormal];
		
			UserInterface.Instance.goToPanel(gameObject);
		}
	}


	/// <summary>
	/// For a level with two messages, a restart call shows entry 0 and moves the index to 1, the
	/// next call shows entry 1 and moves it to 2, and any further call fails the length check and
	/// does nothing until the next restart.
	/// </summary>
	public void showLevelText(bool restart){
		
		
		if(restart){
			index = 0;
		}
		
		// Both bounds are checked, so neither a level beyond the table nor a used-up index reads
		// out of range.
		if(DataManager.Instance.currentLevelNormal < levelText.Length
			&& index < levelText[DataManager.Instance.currentLevelNormal].Length){
			// Chapter and mission are shown one-based: pack 0 and level 2 read as Chapter 1
			// Mission 3.
			titleLabel.text = 
				string.Format("Chapter {0}   Mission {1}",  DataManager.Instance.currentPack+1, 
					DataManager.Instance.currentLevel+1);
			textLabel.text = levelText[DataManager.Instance.currentLevelNormal][index];
			
			UserInterface.Instance.goToPanel(gameObject);

			// Advanced only after a message is shown, so the index always points at the next
			// unshown message.
			index ++;

		}
		

	}
}
